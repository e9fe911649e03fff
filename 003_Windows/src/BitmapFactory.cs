/*
 * Builds an editable bitmap for an image item at its size in 96-DPI pixels. When the file exists
 * it is decoded straight to that size; otherwise a blank placeholder of the same size is rendered.
 */
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

internal sealed class BitmapFactory
{
	internal static WriteableBitmap CreateBitmap(ImageItem imageItem, string fileName)
	{
		int num = UnitUtils.ScaleToUnit(imageItem.Width, imageItem.UnitType, 96.0);
		int num2 = UnitUtils.ScaleToUnit(imageItem.Height, imageItem.UnitType, 96.0);
		// A size that scales to zero or less falls back to 20 pixels, so the bitmap always has a
		// usable area.
		if (num <= 0)
		{
			num = 20;
		}
		if (num2 <= 0)
		{
			num2 = 20;
		}
		if (File.Exists(fileName))
		{
			BitmapImage bitmapImage = new BitmapImage();
			bitmapImage.BeginInit();
			// UriKind.Absolute makes a relative fileName throw rather than resolve.
			bitmapImage.UriSource = new Uri(fileName, UriKind.Absolute);
			bitmapImage.DecodePixelWidth = num;
			bitmapImage.DecodePixelHeight = num2;
			bitmapImage.EndInit();
			return new WriteableBitmap(bitmapImage);
		}
		Canvas canvas = new Canvas();
		canvas.Background = (imageItem.Visible ? Brushes.WhiteSmoke : ElementBrushes.CreateBorderBrush(num, num2));
		canvas.Arrange(new Rect(0.0, 0.0, num, num2));
		// Rendered as Pbgra32 and then converted to Bgra32, so both branches hand back a
		// straight-alpha pixel format.
		RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(num, num2, 96.0, 96.0, PixelFormats.Pbgra32);
		renderTargetBitmap.Render(canvas);
		return new WriteableBitmap(ImageProcessor.ConvertFormat(renderTargetBitmap, PixelFormats.Bgra32));
	}
}
