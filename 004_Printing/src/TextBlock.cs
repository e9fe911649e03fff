/*
 * Writes a document-information object with title, author, subject and a creation timestamp. The
 * timestamp is fixed when the block is constructed, while SetMetadata can replace the three text
 * values later; text values pass through Escape before the whole object is written as ASCII.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class TextBlock : PageElement
{
    private string _title;
    private string _author;
    private string _subject;
    private string _creationDate;

    internal TextBlock(TraceWriter printer, string title, string author, string subject)
    {
        Printer = printer;
        objectNumber = Printer.NextId();
        _title = title;
        _author = author;
        _subject = subject;
        // Formatted with the invariant culture so digits and separators do not vary with the
        // current culture; SetMetadata leaves it unchanged.
        _creationDate = StringResolver.GetString(207419276) + DateTime.Now.ToString(StringResolver.GetString(207419285), CultureInfo.InvariantCulture);
    }

    internal void SetMetadata(string title, string author, string subject)
    {
        _title = title;
        _author = author;
        _subject = subject;
    }

    internal override int WriteContent(System.IO.Stream output)
    {
        StringBuilder info = new StringBuilder();

        info.Append(GetObjectHeader());
        info.Append(StringResolver.GetString(207417775));
        info.Append(StringResolver.GetString(207419246));
        info.Append(Escape(_title));
        info.Append(StringResolver.GetString(207419263));
        info.Append(Escape(_author));
        info.Append(StringResolver.GetString(207419212));
        info.Append(StringResolver.GetString(207419171));
        info.Append(StringResolver.GetString(207419150));
        info.Append(StringResolver.GetString(207419159));
        info.Append(StringResolver.GetString(207418596));
        info.Append(StringResolver.GetString(207419150));
        info.Append(StringResolver.GetString(207418543));
        info.Append(Escape(_subject));
        info.Append(StringResolver.GetString(207418559));
        info.Append(_creationDate);
        info.Append(StringResolver.GetString(207419150));
        info.Append(StringResolver.GetString(207417721));
        info.Append(StringResolver.GetString(207417671));

        // Escaped values hold only characters from space to tilde, so ASCII encoding leaves them
        // as they are.
        byte[] buffer = System.Text.Encoding.ASCII.GetBytes(info.ToString());
        output.Write(buffer, 0, buffer.Length);
        return buffer.Length;
    }

    /// <summary>
    /// Returns an empty string for null or empty input. Parentheses and backslashes get a backslash
    /// in front, and characters outside space to tilde become '?', so A(b)\é turns into A\(b\)\\?.
    /// </summary>
    private static string Escape(string value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;

        StringBuilder result = new StringBuilder(value.Length);

        foreach (char ch in value)
        {
            if (ch == '(' || ch == ')' || ch == '\\')
            {
                result.Append('\\');
                result.Append(ch);
            }
            else if (ch < ' ' || ch > '~')
            {
                result.Append('?');
            }
            else
            {
                result.Append(ch);
            }
        }

        return result.ToString();
    }
}
