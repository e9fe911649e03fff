/*
 * Encodes data in one of two modes chosen by the GS1-format flag. In GS1 mode the input must match
 * one pattern. It is then split at '(' into fields, which are joined by a resource separator
 * inside resource framing with escapes enabled. Otherwise a check digit is applied, three
 * '#'-separated fields are rearranged with resource markers and length codes, and a Mod43CheckChar
 * character is appended. After a validated build the encoded text comes from the original input or
 * from the wrapped composed string.
 */
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class Gs1TextSymbology : ChecksumBase
{
    private bool useGs1Format;

    private bool encodedOutput = true;

    /// <summary>
    /// Holds the accepted input: unchanged in GS1 mode, after ApplyCheckDigit otherwise.
    /// BuildSymbols reads the flag again, so data validated under one mode is built under whichever
    /// mode is set at build time.
    /// </summary>
    private string data = string.Empty;

    public bool GetEncodedOutput()
    {
        return encodedOutput;
    }

    public void SetEncodedOutput(bool value)
    {
        encodedOutput = value;
    }

    public bool GetUseGs1Format()
    {
        return useGs1Format;
    }

    public void SetUseGs1Format(bool value)
    {
        useGs1Format = value;
    }

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        if (GetUseGs1Format())
        {
            if (BarcodeBase.MatchesPattern(value, EmbeddedResourceStrings.GetString(821047138)))
            {
                data = value;
                base.SetData(value);
                return;
            }
            throw new BarcodeException(11000);
        }
        data = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821035712));
        if (BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821046448)) || BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821046510)) || BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821047168)))
        {
            base.SetData(data);
            return;
        }
        throw new BarcodeException(11000);
    }

    protected override void BuildSymbols()
    {
        StringBuilder builder = new StringBuilder();
        if (GetUseGs1Format())
        {
            string delimiter = EmbeddedResourceStrings.GetString(821046912);
            string separator = EmbeddedResourceStrings.GetString(821046932);
            string suffix = EmbeddedResourceStrings.GetString(821046936);
            SetEnableEscapes(true);
            builder.Append(EmbeddedResourceStrings.GetString(821046956) + delimiter + EmbeddedResourceStrings.GetString(821046962) + separator);
            // A leading '(' yields an empty first part, which is skipped; e.g. "(A(B" gives parts
            // "", "A", "B" and appends A, the separator, then B.
            string[] parts = data.Split(new char[] { '(' });
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 0)
                {
                    builder.Append(parts[i].Replace(EmbeddedResourceStrings.GetString(821048297), string.Empty));
                    if (i < parts.Length - 1)
                    {
                        builder.Append(separator);
                    }
                }
            }
            builder.Append(delimiter + suffix);
        }
        else
        {
            builder.Append('+');
            string remainder;
            // Only data containing this resource marker is rearranged; anything else is appended
            // whole below.
            if (data.Contains(EmbeddedResourceStrings.GetString(821047116)))
            {
                int index = data.IndexOf(EmbeddedResourceStrings.GetString(821035729));
                // When the searched string is missing or found at the last character, the whole
                // value is parsed as fields. Otherwise everything up to and including that
                // position is copied as-is and only the rest is parsed.
                if (index == -1 || index == data.Length - 1)
                {
                    remainder = data;
                }
                else
                {
                    remainder = data.Substring(index + 1);
                    builder.Append(data, 0, index + 1);
                }
                // At least three fields are needed; fewer makes fields[1] or fields[2] throw
                // IndexOutOfRangeException.
                string[] fields = remainder.Split(new char[] { '#' });
                string first = fields[0];
                if (first != EmbeddedResourceStrings.GetString(821036732))
                {
                    builder.Append(EmbeddedResourceStrings.GetString(821047124));
                    // A length code precedes the first field: 8 for two characters, 9 for any
                    // other length, so "AB" becomes marker, 8, AB.
                    builder.Append((first.Length == 2) ? 8 : 9);
                    builder.Append(first);
                }
                string second = fields[1];
                if (second != EmbeddedResourceStrings.GetString(821036732))
                {
                    if (first == EmbeddedResourceStrings.GetString(821036732) && !fields[2].StartsWith(EmbeddedResourceStrings.GetString(821042791)))
                    {
                        builder.Append(EmbeddedResourceStrings.GetString(821047124));
                    }
                    builder.Append(second);
                }
                string third = fields[2];
                string tail = string.Empty;
                // A '/' after the first character splits off a tail that is appended last; "12/34"
                // leaves "12" with tail "/34", while a leading '/' is not split.
                if (third.IndexOf('/') > 0)
                {
                    tail = third.Substring(third.IndexOf('/'));
                    third = third.Substring(0, third.IndexOf('/'));
                }
                // With this prefix, only a two-character value contributes anything, and only its
                // second character.
                if (third.StartsWith(EmbeddedResourceStrings.GetString(821042791)))
                {
                    if (third.Length == 2)
                    {
                        builder.Append(third[1]);
                    }
                }
                else
                {
                    if (first == EmbeddedResourceStrings.GetString(821036732) && second == EmbeddedResourceStrings.GetString(821036732))
                    {
                        builder.Append('$');
                        if (third.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
                        {
                            builder.Append('+');
                        }
                    }
                    else if (third.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
                    {
                        // Inserts a resource string one past where the last occurrence of another
                        // resource string starts; if there is none, LastIndexOf gives -1 and it
                        // lands at index 0.
                        builder.Insert(builder.ToString().LastIndexOf(EmbeddedResourceStrings.GetString(821035663)) + 1, EmbeddedResourceStrings.GetString(821035712));
                    }
                    if (third.StartsWith(EmbeddedResourceStrings.GetString(821047133)))
                    {
                        StringAppendHelper.AppendSubstring(builder, third, 2);
                    }
                    else
                    {
                        builder.Append(third);
                    }
                }
                builder.Append(tail);
            }
            else
            {
                builder.Append(data);
            }
            // The check character covers everything built so far, including the leading '+'.
            builder.Append(Code39Helper.Mod43CheckChar(builder.ToString()));
        }
        base.SetData(builder.ToString());
        base.BuildSymbols();
        if (GetIsValidated())
        {
            if (!GetUseGs1Format())
            {
                base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
            }
            else
            {
                // GS1 mode restores the original input to base data, so GetData then returns it
                // instead of the framed string.
                base.SetData(data);
            }
            if (encodedOutput)
            {
                SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
                return;
            }
            SetEncodedText(base.GetData());
        }
    }
};
