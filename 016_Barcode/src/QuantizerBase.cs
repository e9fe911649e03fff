using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// One 32bpp ARGB pixel; the channel bytes overlay the ARGB value (byte 0 blue ... byte 3 alpha),
/// so one 32-bit read compares a whole pixel. As the sibling product's (part 020) pixel; the
/// octree reads the channels by these names.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct PixelData
{
	[FieldOffset(0)]
	public byte Blue;
	[FieldOffset(1)]
	public byte Green;
	[FieldOffset(2)]
	public byte Red;
	[FieldOffset(3)]
	public byte Alpha;
	[FieldOffset(0)]
	public int Argb;
}

/// <summary>
/// Turns an image into an 8bpp indexed one: an optional first pass hands every pixel to AddPixel,
/// the palette is built, then each pixel is mapped to its palette index. Ported from the sibling
/// product's indexed-image converter (part 020).
/// </summary>
internal abstract class QuantizerBase
{
	private bool singlePass;

	public QuantizerBase(bool singlePass)
	{
		this.singlePass = singlePass;
	}

	public Bitmap Quantize(Image source)
	{
		int height = source.Height;
		int width = source.Width;
		Rectangle bounds = new Rectangle(0, 0, width, height);
		Bitmap copy = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		Bitmap output = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
		using (Graphics g = Graphics.FromImage(copy))
		{
			g.PageUnit = GraphicsUnit.Pixel;
			g.DrawImage(source, bounds);
		}
		BitmapData sourceData = null;
		try
		{
			sourceData = copy.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			if (!singlePass)
			{
				FirstPass(sourceData, width, height);
			}
			output.Palette = BuildPalette(output.Palette);
			SecondPass(sourceData, output, width, height, bounds);
		}
		finally
		{
			copy.UnlockBits(sourceData);
			copy.Dispose();
		}
		return output;
	}

	protected virtual unsafe void FirstPass(BitmapData sourceData, int width, int height)
	{
		byte* row = (byte*)sourceData.Scan0.ToPointer();
		for (int y = 0; y < height; y++)
		{
			int* pixel = (int*)row;
			for (int x = 0; x < width; x++)
			{
				AddPixel((PixelData*)pixel);
				pixel++;
			}
			row += sourceData.Stride;
		}
	}

	protected virtual unsafe void SecondPass(BitmapData sourceData, Bitmap output, int width, int height, Rectangle bounds)
	{
		BitmapData outputData = null;
		try
		{
			outputData = output.LockBits(bounds, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			byte* sourceRow = (byte*)sourceData.Scan0.ToPointer();
			byte* outputRow = (byte*)outputData.Scan0.ToPointer();
			int* previous = (int*)sourceRow;
			byte index = GetPixelIndex((PixelData*)previous);
			*outputRow = index;
			for (int y = 0; y < height; y++)
			{
				int* pixel = (int*)sourceRow;
				byte* destination = outputRow;
				for (int x = 0; x < width; x++)
				{
					if (*previous != *pixel)
					{
						index = GetPixelIndex((PixelData*)pixel);
						previous = pixel;
					}
					*destination = index;
					destination++;
					pixel++;
				}
				sourceRow += sourceData.Stride;
				outputRow += outputData.Stride;
			}
		}
		finally
		{
			output.UnlockBits(outputData);
		}
	}

	protected virtual unsafe void AddPixel(PixelData* pixel)
	{
	}

	protected abstract unsafe byte GetPixelIndex(PixelData* pixel);

	protected abstract ColorPalette BuildPalette(ColorPalette palette);
}
