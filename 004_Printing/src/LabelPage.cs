/*
 * Collects the elements of one page and writes the page object that ties them together. Images
 * enter as a RasterImage followed by an ImagePlacement; when written, images are listed in one
 * section by object number and the other elements by reference in another, after a transform built
 * from the printer's current width and height. Attach must run, with Printer set, to number the
 * page and register it and its elements.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class LabelPage : PageElement
{
    private ArrayList _resources;
    /// <summary>
    /// Insertion order is kept; AddImage appends the image and then its placement.
    /// </summary>
    internal ArrayList Elements;

    internal LabelPage()
    {
        _resources = new ArrayList();
        Elements = new ArrayList();
    }

    private string GetProcSet()
    {
        return StringResolver.GetString(207418666);
    }

    /// <summary>
    /// Width and height are read from the printer and written with commas turned into dots.
    /// </summary>
    internal string BuildTransformCommand()
    {
        string[] parts = new string[5];
        parts[0] = StringResolver.GetString(207418680);
        parts[1] = Printer.ReadWidth().ToString(StringResolver.GetString(207418755)).Replace(',', '.');
        parts[2] = StringResolver.GetString(207417867);
        parts[3] = Printer.ReadHeight().ToString(StringResolver.GetString(207418755)).Replace(',', '.');
        parts[4] = StringResolver.GetString(207418642);
        return string.Concat(parts);
    }

    internal string BuildTextCommands()
    {
        StringBuilder result = new StringBuilder(StringResolver.GetString(207418651));

        foreach (PageElement element in Elements)
        {
            // Exact type comparison, so ImagePlacement entries land here while their RasterImage
            // goes to the image section.
            if (element.GetType() != typeof(RasterImage))
                result.Append(element.GetReference());
        }

        result.Append(StringResolver.GetString(207418642));
        return result.ToString();
    }

    internal string BuildImageCommands()
    {
        StringBuilder result = new StringBuilder(StringResolver.GetString(207420137));

        foreach (PageElement element in Elements)
        {
            if (element.GetType() == typeof(RasterImage))
            {
                // Each image entry is a resolved prefix, its object number, a space and its
                // reference.
                result.Append(StringResolver.GetString(207420159));
                result.Append(element.GetObjectNumber());
                result.Append(' ');
                result.Append(element.GetReference());
            }
        }

        result.Append(StringResolver.GetString(207420100));
        return result.ToString();
    }

    /// <summary>
    /// Adds the image followed by its placement; the y is flipped against the page height, and
    /// the image's own resolution is used.
    /// </summary>
    public void AddImage(RasterImage image, double x, double y)
    {
        Elements.Add(image);
        // Printer must be set, since it supplies the placement's number and the page height; on a
        // 400-high page y 100 becomes 300 before ImagePlacement subtracts the image height.
        Elements.Add(new ImagePlacement(Printer.NextId(), StringResolver.GetString(207420115) + image.GetObjectNumber().ToString(), image.GetObjectNumber(), image.GetWidth(), image.GetHeight(), x, Printer.ReadHeight() - y, image.GetResolution()));
    }

    public void AddImage(RasterImage image, double x, double y, double resolution)
    {
        // Zero and negative values are rejected before anything is added, so a failed call leaves
        // Elements unchanged.
        if (resolution <= 0)
            throw new Exception(StringResolver.GetString(207420123));

        Elements.Add(image);
        Elements.Add(new ImagePlacement(Printer.NextId(), StringResolver.GetString(207420115) + image.GetObjectNumber().ToString(), image.GetObjectNumber(), image.GetWidth(), image.GetHeight(), x, Printer.ReadHeight() - y, resolution));
    }

    internal override int WriteContent(System.IO.Stream output)
    {
        StringBuilder page = new StringBuilder();

        page.Append(GetObjectHeader());
        page.Append(StringResolver.GetString(207420092));
        page.Append(StringResolver.GetString(207420055));
        // FindEndRecord must return a record, whose reference is written into the page.
        page.Append(Printer.FindEndRecord().GetReference());
        page.Append('\n');
        page.Append(BuildTransformCommand());
        page.Append(StringResolver.GetString(207420001));
        page.Append(StringResolver.GetString(207420023));
        page.Append(GetProcSet());
        page.Append(StringResolver.GetString(207419970));
        page.Append(BuildImageCommands());
        page.Append(StringResolver.GetString(207417721));
        page.Append(BuildTextCommands());
        page.Append(StringResolver.GetString(207420100));
        page.Append(StringResolver.GetString(207417671));

        byte[] buffer = System.Text.Encoding.ASCII.GetBytes(page.ToString());
        output.Write(buffer, 0, buffer.Length);
        return buffer.Length;
    }

    public LabelPage Clone()
    {
        LabelPage copy = new LabelPage();
        // The copy shares the printer and the same element objects rather than copies of them; its
        // object number is left for Attach to assign.
        copy.Printer = Printer;

        foreach (PageElement element in Elements)
            copy.Elements.Add(element);

        return copy;
    }

    public void Attach()
    {
        // The page is numbered and registered before its elements, which follow in list order.
        objectNumber = Printer.NextId();
        Printer.AddRecord(this);

        foreach (PageElement element in Elements)
            Printer.AddRecord(element);
    }
}
