using System;
using System.Collections.Generic;
using System.Text;


///<summary>
/// Represents a piece of command text, or a prefix marker between pieces
///</summary>
internal sealed class TextRun2
{
    private bool isDelimiter;

    private string text;

    public TextRun2(string s)
    {
        SetText(s);
    }

    public TextRun2(bool b)
    {
        SetIsDelimiter(b);
    }

    public bool GetIsDelimiter()
    {
        return isDelimiter;
    }

    public void SetIsDelimiter(bool b)
    {
        this.isDelimiter = b;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string s)
    {
        this.text = s;
    }

    ///<summary>
    /// split the code into parts ( where the prefix is located )
    ///</summary>
    ///<param name="s">prefix</param>
    public TextRun2[] Split(string s, byte flags)
    {
        // The result keeps input order and mixes text runs with delimiter runs. Every marker adds
        // a delimiter run, so adjacent markers give adjacent delimiter runs with no text run
        // between them. The flags argument is not read.
        List<TextRun2> parts = new List<TextRun2>();
        StringBuilder strCode = new StringBuilder();
        String strCurPro = null;

        // s must equal one of the two markers tested here. For any other value strCurPro stays
        // null and the loop below throws.
        if (s == StringTable.buo(-1373936245))
        {
            strCurPro = GetText().Replace(StringTable.buo(-1373904700), StringTable.buo(-1373936245)).Replace(StringTable.buo(-1373904691), StringTable.buo(-1373936245));
        }
        else if (s == StringTable.buo(-1374001703))
        {
            strCurPro = GetText().Replace(StringTable.buo(-1374005595), string.Empty).Replace(StringTable.buo(-1373936245), string.Empty);
        }

        /* api code can contain special chars that have to be overheaded so processing it by character */
        string str = null;

        int i;
        for (i = 0; i < strCurPro.Length; i++)
        {
            /* if the following chars is contains prefix c */
            if (i + s.Length <= strCurPro.Length && strCurPro.Substring(i, s.Length) == s)
            {

                // Text before a marker is trimmed. Text that is only whitespace still becomes a
                // run holding an empty string.
                if (strCode.Length > 0)
                {
                    str = strCode.ToString().Trim();
                    parts.Add(new TextRun2(str));
                    strCode.Clear();
                }
                parts.Add(new TextRun2(true));

                if (s.Length > 1)
                {
                    // Skips the rest of a multi-character marker, and the loop's own i++ covers
                    // the last step. Example: a 2-character marker found at 3 sets i to 4, so
                    // scanning resumes at 5.
                    i = i + s.Length - 1;
                }
            }
            else
            {
                strCode.Append(strCurPro[i]);
            }
        }

        // Flushes the text after the last marker, or the whole string if no marker occurred.
        if (strCode.Length > 0)
        {
            str = strCode.ToString().Trim();
            parts.Add(new TextRun2(str));
        }

        return parts.ToArray();
    }
}
