/*
 * Emits a drawing command that places a named image at a position and size, turning pixel
 * dimensions into units of 72 per inch of the given resolution. The constructor fixes the
 * coordinates; WriteContent builds the command text, measures its ASCII length and writes it
 * between the object header and resolved markers. LabelPage.AddImage creates one right after the
 * RasterImage it refers to.
 */
using System.IO;
using System.Text;

internal sealed class ImagePlacement : PageElement
{
    private string _name;
    private int _imageNumber;
    private int _width;
    private int _height;
    private double _resolution;
    private double _x;
    private double _y;

    internal ImagePlacement(int number, string name, int imageNumber, int width, int height, double x, double y, double resolution)
    {
        _name = name;
        _imageNumber = imageNumber;
        objectNumber = number;
        _height = height;
        _width = width;
        _x = x;
        _resolution = resolution;
        // Moves y down by the scaled height so the given y marks the top edge; 300 pixels at 300
        // per inch scale to 72, so y 500 becomes 428.
        _y = y - GetScaledHeight();
    }

    private double GetScaledWidth()
    {
        // The integer product is divided as a double, so 600 pixels at 300 gives 144; a zero
        // resolution does not throw here.
        return _width * 72 / _resolution;
    }

    private double GetScaledHeight()
    {
        return _height * 72 / _resolution;
    }

    internal override int WriteContent(System.IO.Stream output)
    {
        StringBuilder content = new StringBuilder(StringResolver.GetString(207418798));

        content.Append(GetScaledWidth().ToString());
        content.Append(StringResolver.GetString(207418807));
        content.Append(GetScaledHeight().ToString());
        content.Append(' ');
        content.Append(_x.ToString(StringResolver.GetString(207418755)));
        content.Append(' ');
        content.Append(_y.ToString(StringResolver.GetString(207418755)));
        content.Append(StringResolver.GetString(207418766));
        content.Append('/');
        content.Append(_name);
        content.Append(StringResolver.GetString(207418773));
        content.Append(StringResolver.GetString(207418720));

        // Commas become dots in case the current culture writes decimals with commas, and the
        // length is counted on this same replaced text, which is what gets written below.
        byte[] contentBuffer = System.Text.Encoding.ASCII.GetBytes(content.ToString().Replace(',', '.'));

        StringBuilder stream = new StringBuilder();
        stream.Append(GetObjectHeader());
        stream.Append(StringResolver.GetString(207418729));
        stream.Append(contentBuffer.Length.ToString());
        stream.Append(StringResolver.GetString(207417721));
        stream.Append(StringResolver.GetString(207418751));
        stream.Append(content.ToString().Replace(',', '.'));
        stream.Append(StringResolver.GetString(207418697));
        stream.Append(StringResolver.GetString(207417671));

        byte[] buffer = System.Text.Encoding.ASCII.GetBytes(stream.ToString());
        output.Write(buffer, 0, buffer.Length);
        return buffer.Length;
    }
}
