/*
 * Writes one object's text to a stream: a header, fixed resolved fragments, the end record's
 * reference and the first LabelPage's reference, all encoded as ASCII.
 */
using System.Text;
using System.IO;
using Neodynamic.SDK.Printing;

internal sealed class TextReportWriter : PageElement
{
    public TextReportWriter(TraceWriter printer)
    {
        this.Printer = printer;
        this.objectNumber = this.Printer.NextId();
    }

    private string FindPageReference()
    {
        // Scans ids from 1 up to lastId exclusive, skipping missing entries, and returns the first
        // whose exact type is LabelPage, so subclasses of it do not match.
        for (int i = 1; i < this.Printer.lastId; i++)
        {
            object value = this.Printer.records[i.ToString() + StringResolver.GetString(207417821)];
            if (value != null && value.GetType() == typeof(LabelPage))
            {
                return ((PageElement)value).GetReference();
            }
        }
        // When no page is found this is null, and StringBuilder.Append then adds nothing.
        return null;
    }

    internal override int WriteContent(Stream stream)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(this.GetObjectHeader());
        stringBuilder.Append(StringResolver.GetString(207417775));
        stringBuilder.Append(StringResolver.GetString(207417781));
        stringBuilder.Append(StringResolver.GetString(207417743));
        stringBuilder.Append(this.Printer.FindEndRecord().GetReference());
        stringBuilder.Append('\n');
        stringBuilder.Append(StringResolver.GetString(207417753));
        stringBuilder.Append(this.FindPageReference());
        stringBuilder.Append(StringResolver.GetString(207417708));
        stringBuilder.Append(StringResolver.GetString(207417721));
        stringBuilder.Append(StringResolver.GetString(207417671));
        // Non-ASCII characters become '?', and the returned count is the number of bytes written.
        byte[] bytes = Encoding.ASCII.GetBytes(stringBuilder.ToString());
        stream.Write(bytes, 0, bytes.Length);
        return bytes.Length;
    }
}
