/*
 * Converts lengths between barcode units and device-independent pixels at 96 per inch, and wraps
 * WPF imaging steps: rendering a visual to a bitmap, choosing an encoder for an image format, and
 * rotating bitmaps. The methods are static and keep no state; the ToInch family returns pixels,
 * and each unit switch leaves the result at 0 for a unit it does not list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Neodynamic.WPF;

internal sealed class UnitConverter
{
/// <summary>
/// One pixel is 1/96 inch, so dividing by this multiplies by 96.
/// </summary>
internal static double PixelSize()
{
return 1d / 96d;
}

internal static double ToInch(double value)
{
// Multiplies inches by 96; e.g. 0.5 inch becomes 48 pixels.
double pixels = value / PixelSize();
return pixels;
}

internal static double ToInchFromMillimeter(double value)
{
// Millimetres go to inches first; e.g. 25.4 mm becomes 1 inch, then 96 pixels.
double pixels = ToInch(value * 0.0393700787);
return pixels;
}

internal static double ToInchFromCentimeter(double value)
{
double pixels = ToInch(value * 0.393700787);
return pixels;
}

internal static double ToInchFromPoint(double value)
{
// 72 points make an inch, so 12 points become 16 pixels.
double pixels = ToInch(value / 72d);
return pixels;
}

internal static double ToInchFromMils(double value)
{
double pixels = ToInch(value * 0.001);
return pixels;
}

/// <summary>
/// Pixel values pass through unchanged; Inch, Millimeter and Point are scaled to pixels, and any
/// other font unit yields 0.
/// </summary>
internal static double ToPixels(FontUnit unit, double value)
{
double result = 0d;
switch (unit)
{
case FontUnit.Inch:
result = ToInch(value);
break;
case FontUnit.Millimeter:
result = ToInchFromMillimeter(value);
break;
case FontUnit.Pixel:
result = value;
break;
case FontUnit.Point:
result = ToInchFromPoint(value);
break;
}

return result;
}

internal static double ToInchFromUnit(BarcodeUnit unit, double value)
{
double result = 0d;
switch (unit)
{
case BarcodeUnit.Inch:
result = ToInch(value);
break;
case BarcodeUnit.Millimeter:
result = ToInchFromMillimeter(value);
break;
case BarcodeUnit.Centimeter:
result = ToInchFromCentimeter(value);
break;
case BarcodeUnit.Mils:
result = ToInchFromMils(value);
break;
}

return result;
}

internal static Size ToSize(BarcodeUnit unit, Size size)
{
double width = ToInchFromUnit(unit, size.Width);
return new Size(width, ToInchFromUnit(unit, size.Height));
}

/// <summary>
/// Goes the other way, from pixels to the given unit; e.g. 96 pixels give 1 inch, 25.4 mm or 1000
/// mils.
/// </summary>
internal static double ToUnitless(BarcodeUnit unit, double value)
{
double result = 0d;
switch (unit)
{
case BarcodeUnit.Inch:
result = value * PixelSize();
break;
case BarcodeUnit.Millimeter:
result = value * PixelSize() * 25.4;
break;
case BarcodeUnit.Centimeter:
result = value * PixelSize() * 2.54;
break;
case BarcodeUnit.Mils:
result = value * PixelSize() * 1000d;
break;
}

return result;
}

internal static BitmapSource RenderVisual(DrawingVisual visual, double dpiX, double dpiY, PixelFormat format, BitmapPalette palette)
{
Rect bounds = visual.ContentBounds;
// The bitmap spans from the origin to the content's right and bottom edges, scaled from 96 to the
// target DPI; e.g. content ending at 192 units at 300 DPI gives 600 pixels. Rendering uses
// Pbgra32, and the result is then converted to the requested format and palette.
RenderTargetBitmap target = new RenderTargetBitmap((int)((bounds.Left + bounds.Width) * dpiX / 96d), (int)((bounds.Top + bounds.Height) * dpiY / 96d), dpiX, dpiY, PixelFormats.Pbgra32);
target.Render(visual);
return new FormatConvertedBitmap(target, format, palette, 0d);
}

internal static BitmapEncoder CreateEncoder(ImageSettings settings, BitmapSource source)
{
// Each branch wraps the source in a single frame and applies that format's settings; an unlisted
// format returns null.
if (settings.ImageFormat == ImageFormat.Bmp)
{
BmpBitmapEncoder bmpEncoder = new BmpBitmapEncoder();
System.Collections.Generic.IList<BitmapFrame> frames = bmpEncoder.Frames;
frames.Add(BitmapFrame.Create(source));
return bmpEncoder;
}

if (settings.ImageFormat == ImageFormat.Gif)
{
return new GifBitmapEncoder() {Frames = {BitmapFrame.Create(source)}};
}

if (settings.ImageFormat == ImageFormat.Jpeg)
{
return new JpegBitmapEncoder() {QualityLevel = settings.JpegQualityLevel, Frames = {BitmapFrame.Create(source)}};
}

if (settings.ImageFormat == ImageFormat.Png)
{
return new PngBitmapEncoder() {Interlace = settings.PngInterlace, Frames = {BitmapFrame.Create(source)}};
}

if (settings.ImageFormat == ImageFormat.Tiff)
{
return new TiffBitmapEncoder() {Compression = settings.TiffCompression, Frames = {BitmapFrame.Create(source)}};
}

if (settings.ImageFormat == ImageFormat.Wmp)
{
return new WmpBitmapEncoder() {ImageQualityLevel = settings.WmpImageQualityLevel, Lossless = settings.WmpLossless, QualityLevel = settings.WmpQualityLevel, Frames = {BitmapFrame.Create(source)}};
}

return null;
}

internal static BitmapSource RotateBitmap(BitmapSource source, Rotate rotation)
{
// Only the three non-zero quarter turns rotate; any other value returns the source itself.
if (rotation == Rotate.Degree90)
{
BitmapSource rotated = RotateBitmap(source, 90d);
return rotated;
}

if (rotation == Rotate.Degree180)
{
return RotateBitmap(source, 180d);
}

if (rotation == Rotate.Degree270)
{
return RotateBitmap(source, 270d);
}

return source;
}

internal static BitmapSource RotateBitmap(BitmapSource source, double angle)
{
// TransformedBitmap properties take effect only when set between BeginInit and EndInit.
TransformedBitmap rotated = new TransformedBitmap();
rotated.BeginInit();
rotated.Source = source;
RotateTransform transform = new RotateTransform(angle);
rotated.Transform = transform;
rotated.EndInit();
return rotated;
}

internal static double ToRadians(double degrees)
{
double radians = degrees * 3.141592653589793 / 180d;
return radians;
}

internal static double ConvertUnit(BarcodeUnit from, double value, BarcodeUnit to)
{
double result = 0d;
// Converts directly between any pair of the four units; e.g. 2 cm to inches gives about 0.787, and
// equal units return the value unchanged.
switch (from)
{
case BarcodeUnit.Inch:
switch (to)
{
case BarcodeUnit.Inch:
result = value;
break;
case BarcodeUnit.Mils:
result = value * 1000d;
break;
case BarcodeUnit.Centimeter:
result = value * 2.54;
break;
case BarcodeUnit.Millimeter:
result = value * 25.4;
break;
}

break;
case BarcodeUnit.Mils:
switch (to)
{
case BarcodeUnit.Inch:
result = value * 0.001;
break;
case BarcodeUnit.Mils:
result = value;
break;
case BarcodeUnit.Centimeter:
result = value * 0.00254;
break;
case BarcodeUnit.Millimeter:
result = value * 0.0254;
break;
}

break;
case BarcodeUnit.Centimeter:
switch (to)
{
case BarcodeUnit.Inch:
result = value * 0.393700787;
break;
case BarcodeUnit.Mils:
result = value * 393.700787;
break;
case BarcodeUnit.Centimeter:
result = value;
break;
case BarcodeUnit.Millimeter:
result = value * 10d;
break;
}

break;
case BarcodeUnit.Millimeter:
switch (to)
{
case BarcodeUnit.Inch:
result = value * 0.0393700787;
break;
case BarcodeUnit.Mils:
result = value * 39.3700787;
break;
case BarcodeUnit.Centimeter:
result = value * 0.1;
break;
case BarcodeUnit.Millimeter:
result = value;
break;
}

break;
}

return result;
}
}
