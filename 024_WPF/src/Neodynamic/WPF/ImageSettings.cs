using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Neodynamic.WPF
{
    /// <summary>
    /// Determines how the barcode image is generated: resolution, pixel format and palette, image
    /// format and the settings of that format's encoder. The defaults are the WPF encoders' own.
    /// </summary>
    public class ImageSettings
    {
        public double Dpi { get; set; } = 96d;
        public PixelFormat PixelFormat { get; set; } = PixelFormats.Pbgra32;
        public BitmapPalette Palette { get; set; }
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;
        public int JpegQualityLevel { get; set; } = 75;
        public PngInterlaceOption PngInterlace { get; set; } = PngInterlaceOption.Default;
        public TiffCompressOption TiffCompression { get; set; } = TiffCompressOption.Default;
        public float WmpImageQualityLevel { get; set; } = 0.9f;
        public bool WmpLossless { get; set; }
        public byte WmpQualityLevel { get; set; } = 10;
    }
}
