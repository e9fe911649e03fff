/*
 * Collects page elements in a table keyed by each element's object header and serializes them to a
 * stream. Elements register through AddRecord, which sets their Printer back-reference, and
 * numbered ids come from NextId. WriteReport adds a start and an end record and writes a header.
 * It then writes each element in id order while recording byte offsets, and finishes with an index
 * of those offsets and a trailer that references the start record and the text block. The
 * constructors seed the table with an empty TextBlock, which SetHeader later fills or replaces.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

internal sealed class TraceWriter
{
    internal PaperSize Metrics;
    /// <summary>
    /// Highest id handed out; WriteReport visits ids 1 through this value.
    /// </summary>
    internal int lastId;
    /// <summary>
    /// WriteReport only finds elements whose header equals an id followed by a fixed suffix.
    /// </summary>
    internal Hashtable records;
    private Stream output;

    public TraceWriter()
    {
        records = new Hashtable();
        AddRecord(new TextBlock(this, string.Empty, string.Empty, string.Empty));
    }

    public TraceWriter(PaperSize size)
    {
        SetMetrics(size);
        records = new Hashtable();
        AddRecord(new TextBlock(this, string.Empty, string.Empty, string.Empty));
    }

    internal static bool IsEnabled = true;

    public void SetMetrics(PaperSize size)
    {
        Metrics = size;
    }

    internal double ReadWidth()
    {
        return Metrics.Width;
    }

    internal double ReadHeight()
    {
        return Metrics.Height;
    }

    public double GetWidth()
    {
        return ReadWidth();
    }

    public double GetHeight()
    {
        return ReadHeight();
    }

    internal int NextId()
    {
        lastId++;
        return lastId;
    }

    /// <summary>
    /// Matches the exact type, so subclasses are not found. With several matches, which one is
    /// returned depends on Hashtable order; the same holds for the finders below.
    /// </summary>
    private PageElement FindTextBlock()
    {
        foreach (PageElement element in records.Values)
        {
            if (element.GetType() == typeof(TextBlock))
            {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes the first TextBlock found and adds element. Hashtable.Add throws if element's header
    /// is already a key.
    /// </summary>
    private void ReplaceTextBlock(PageElement element)
    {
        foreach (PageElement existing in records.Values)
        {
            if (existing.GetType() == typeof(TextBlock))
            {
                records.Remove(existing.GetObjectHeader());
                break;
            }
        }
        records.Add(element.GetObjectHeader(), element);
    }

    internal PageElement FindStartRecord()
    {
        foreach (PageElement element in records.Values)
        {
            if (element.GetType() == typeof(TextReportWriter))
            {
                return element;
            }
        }
        return null;
    }

    internal PageElement FindEndRecord()
    {
        foreach (PageElement element in records.Values)
        {
            if (element.GetType() == typeof(PageTable))
            {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts only LabelPage elements in the table. CreateDataRecord does not add its pages there
    /// itself.
    /// </summary>
    public int CountDataRecords()
    {
        int count = 0;
        foreach (PageElement element in records.Values)
        {
            if (element.GetType() == typeof(LabelPage))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Title and author must be non-null; subject is passed through as given. An existing text
    /// block is updated in place.
    /// </summary>
    public void SetHeader(string title, string author, string subject)
    {
        if (title == null)
        {
            throw new Exception(StringResolver.GetString(207417681));
        }
        if (author == null)
        {
            throw new Exception(StringResolver.GetString(207417658));
        }
        TextBlock block = FindTextBlock() as TextBlock;
        if (block == null)
        {
            ReplaceTextBlock(new TextBlock(this, title, author, subject));
            return;
        }
        block.SetMetadata(title, author, subject);
    }

    /// <summary>
    /// Printer is set even when the header is already present; in that case the earlier element
    /// stays in the table.
    /// </summary>
    internal void AddRecord(PageElement element)
    {
        element.Printer = this;
        if (!records.ContainsKey(element.GetObjectHeader()))
        {
            records.Add(element.GetObjectHeader(), element);
        }
    }

    /// <summary>
    /// Uses ASCII encoding, so characters outside it are written as '?'.
    /// </summary>
    private void WriteText(string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        output.Write(bytes, 0, bytes.Length);
    }

    public void WriteReport(Stream stream)
    {
        AddRecord(new TextReportWriter(this));
        AddRecord(new PageTable(this));
        output = stream;
        try
        {
            // A failure writing the header is replaced with a generic exception, which drops the
            // original.
            WriteText(StringResolver.GetString(207417625));
        }
        catch
        {
            throw new Exception(StringResolver.GetString(207419113));
        }

        StringBuilder index = new StringBuilder(StringResolver.GetString(207419095));
        // The index entry count is records.Count + 1, one more than the stored elements.
        index.Append((records.Count + 1).ToString());
        index.Append(StringResolver.GetString(207419041));
        // Running byte offset of the next element. It starts at 9 and grows by each element's
        // WriteContent return value.
        long offset = 9L;
        for (int id = 1; id <= lastId; id++)
        {
            // Ids with no matching element are skipped and get no index entry.
            PageElement element = records[id.ToString() + StringResolver.GetString(207417821)] as PageElement;
            if (element != null)
            {
                // The offset is recorded before the element is written, so it marks that element's
                // start.
                index.Append(FormatOffset(offset));
                index.Append(StringResolver.GetString(207419069));
                try
                {
                    offset += element.WriteContent(output);
                }
                catch
                {
                    throw new Exception(StringResolver.GetString(207419026));
                }
            }
        }
        // The offset after the last element is where the index begins; the trailer reports it.
        long indexOffset = offset;
        WriteText(index.ToString());
        WriteText(StringResolver.GetString(207418999) + (records.Count + 1).ToString() + StringResolver.GetString(207418959) + FindStartRecord().GetReference() + StringResolver.GetString(207418969) + FindTextBlock().GetReference() + StringResolver.GetString(207418923));
        WriteText(StringResolver.GetString(207418934) + indexOffset.ToString() + StringResolver.GetString(207418887));
        WriteText(StringResolver.GetString(207418895));
    }

    public LabelPage CreateDataRecord()
    {
        LabelPage page = new LabelPage();
        page.Printer = this;
        return page;
    }

    /// <summary>
    /// The id is taken before construction, so a failed constructor still consumes it. Failures are
    /// rethrown as a generic exception.
    /// </summary>
    public RasterImage CreateTimedRecord(Stream stream, int width, int height, double resolution)
    {
        RasterImage image;
        try
        {
            image = new RasterImage(NextId(), stream, width, height, resolution);
        }
        catch
        {
            throw new Exception(StringResolver.GetString(207418904));
        }
        AddRecord(image);
        return image;
    }

    /// <summary>
    /// Left-pads with zeros to ten characters, and longer values are kept whole. For example, 9
    /// becomes 0000000009.
    /// </summary>
    internal string FormatOffset(long value)
    {
        string text = value.ToString();
        int length = text.Length;
        if (length < 10)
        {
            StringBuilder padding = new StringBuilder();
            padding.Append('0', 10 - length);
            text = padding.ToString() + text;
        }
        return text;
    }
}
