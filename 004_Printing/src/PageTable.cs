/*
 * Writes the object that lists pages: it takes its own number from the printer on construction,
 * then at write time reports the printer's data-record count and the references of the LabelPage
 * records found by scanning the registered records.
 */
using System.IO;
using System.Text;

internal sealed class PageTable : PageElement
{
    public PageTable(TraceWriter printer)
    {
        Printer = printer;
        objectNumber = Printer.NextId();
    }

    private string BuildKids()
    {
        StringBuilder kids = new StringBuilder();

        // Scans numbers 1 through lastId minus one, building keys the way GetObjectHeader does;
        // with lastId 5 it checks 1 to 4, and missing keys are skipped.
        for (int i = 1; i < Printer.lastId; i++)
        {
            object record = Printer.records[i.ToString() + StringResolver.GetString(207417821)];
            if (record != null)
            {
                // Exact type match, so only LabelPage records are listed.
                if (record.GetType() == typeof(LabelPage))
                    kids.Append(((PageElement)record).GetReference());
            }
        }

        return StringResolver.GetString(207419955) + kids.ToString() + StringResolver.GetString(207418642);
    }

    internal override int WriteContent(Stream output)
    {
        StringBuilder pages = new StringBuilder();

        pages.Append(GetObjectHeader());
        pages.Append(StringResolver.GetString(207417775));
        pages.Append(StringResolver.GetString(207419965));
        pages.Append(Printer.CountDataRecords());
        pages.Append('\n');
        pages.Append(BuildKids());
        pages.Append(StringResolver.GetString(207417721));
        pages.Append(StringResolver.GetString(207417671));

        byte[] buffer = System.Text.Encoding.ASCII.GetBytes(pages.ToString());
        output.Write(buffer, 0, buffer.Length);
        return buffer.Length;
    }
}
