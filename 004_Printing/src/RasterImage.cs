/*
 * Holds one image's bytes, copied from a stream at construction, with its pixel width, height and
 * resolution. WriteContent writes an ASCII header carrying the dimensions, the object number and
 * the data length, then the raw bytes unchanged, then a footer, and returns the total written.
 * ImagePlacement takes its size and resolution from these getters when LabelPage adds the image.
 */
using System.IO;
using System.Text;

internal sealed class RasterImage : PageElement
{
    private int _height;
    private int _width;
    private byte[] _imageData;
    private double _resolution = 72;

    internal RasterImage(int number, Stream image, int width, int height, double resolution)
    {
        objectNumber = number;
        _resolution = resolution;
        _width = width;
        _height = height;

        // Rewinds first so a stream that was already read is copied from its start; this needs a
        // seekable stream.
        image.Position = 0;
        _imageData = new byte[image.Length];
        image.Read(_imageData, 0, (int)image.Length);
    }

    public double GetResolution()
    {
        return _resolution;
    }

    public void SetResolution(double resolution)
    {
        // A placement already created keeps the resolution it was given, so later changes affect
        // only placements made afterwards.
        _resolution = resolution;
    }

    public int GetHeight()
    {
        return _height;
    }

    public int GetWidth()
    {
        return _width;
    }

    internal override int WriteContent(System.IO.Stream output)
    {
        StringBuilder header = new StringBuilder();

        header.Append(GetObjectHeader());
        header.Append(StringResolver.GetString(207418519));
        header.Append(StringResolver.GetString(207418489));
        header.Append(_width.ToString());
        header.Append(StringResolver.GetString(207418443));
        header.Append(_height.ToString());
        header.Append('\n');
        header.Append(StringResolver.GetString(207418459));
        header.Append(StringResolver.GetString(207418422));
        header.Append(GetObjectNumber());
        header.Append('\n');
        header.Append(StringResolver.GetString(207418368));
        header.Append(StringResolver.GetString(207418397));
        header.Append(StringResolver.GetString(207418872));
        // The length given is that of the raw bytes, so a reader knows how many binary bytes
        // follow the header.
        header.Append(_imageData.Length.ToString());
        header.Append('\n');
        header.Append(StringResolver.GetString(207418827));

        string footer = string.Empty;
        footer += StringResolver.GetString(207418840);
        footer += StringResolver.GetString(207417671);

        byte[] bufferHeader = System.Text.Encoding.ASCII.GetBytes(header.ToString());
        byte[] bufferFooter = System.Text.Encoding.ASCII.GetBytes(footer);

        output.Write(bufferHeader, 0, bufferHeader.Length);
        output.Write(_imageData, 0, _imageData.Length);
        output.Write(bufferFooter, 0, bufferFooter.Length);

        return bufferHeader.Length + _imageData.Length + bufferFooter.Length;
    }
}
