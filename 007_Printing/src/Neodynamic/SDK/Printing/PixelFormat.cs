/*
 * Declares two enumerations with explicit values from zero: TIFF compression schemes and pixel
 * layouts for images.
 */
namespace Neodynamic.SDK.Printing { 
    public enum TiffCompression {
        None = 0,
        CCITT3 = 1,
        CCITT4 = 2,
        LZW = 3,
        RLE = 4,
        ZIP = 5,
    }


    public enum PixelFormat {
        BGR24 = 0,
        BGR32 = 1,
        BGRA32 = 2,
        PBGRA32 = 3,
        Monochrome = 4,
        CMYK32 = 5,
    }
}
