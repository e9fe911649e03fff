/*
 * Converts any Image to an 8-bit indexed Bitmap by first drawing it onto a 32-bit ARGB copy. A
 * subclass then chooses the palette and the palette index for each pixel. Unless singlePass is
 * set, every pixel first goes to VisitPixel so a subclass can gather data before AdjustPalette
 * runs. WriteIndexes then fills the output through ComputeIndex, reading pixels in place through
 * the Pixel2 overlay on locked memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

internal abstract class BitmapConverter
{
	/// <summary>
	/// When true, the VisitPixels pre-pass is skipped and only ComputeIndex sees the pixels.
	/// </summary>
	private bool singlePass;
	protected abstract unsafe byte ComputeIndex(Pixel2* pixel);
	protected abstract ColorPalette AdjustPalette(ColorPalette palette);
	public BitmapConverter(bool singlePass)
	{
		this.singlePass = singlePass;
	}
	public Bitmap ConvertToIndexed(Image image)
	{
		int height = image.Height;
		int width = image.Width;
		Rectangle bounds = new Rectangle(0, 0, width, height);
		// Redrawing into a known 32bpp ARGB copy lets every later step read each pixel as four
		// bytes, whatever the source format was.
		Bitmap copy = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
		Graphics graphics = Graphics.FromImage(copy);
		try
		{
			graphics.PageUnit = GraphicsUnit.Pixel;
			graphics.DrawImage(image, bounds);
		}
		finally
		{
			if (graphics != null)
			{
				((IDisposable)graphics).Dispose();
			}
		}
		BitmapData sourceData = null;
		try
		{
			sourceData = copy.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			if (!this.singlePass)
			{
				this.VisitPixels(sourceData, width, height);
			}
			// The palette is set after the optional pre-pass, so a subclass can build it from what
			// VisitPixel collected.
			bitmap.Palette = this.AdjustPalette(bitmap.Palette);
			this.WriteIndexes(sourceData, bitmap, width, height, bounds);
		}
		finally
		{
			copy.UnlockBits(sourceData);
			copy.Dispose();
		}
		return bitmap;
	}
	protected virtual unsafe void VisitPixels(BitmapData sourceData, int width, int height)
	{
		byte* ptr = (byte*)((void*)sourceData.Scan0);
		for (int i = 0; i < height; i++)
		{
			int* ptr2 = (int*)ptr;
			for (int j = 0; j < width; j++)
			{
				this.VisitPixel((Pixel2*)ptr2);
				ptr2++;
			}
			// Rows advance by Stride rather than width times four, because locked rows may be
			// padded.
			ptr += sourceData.Stride;
		}
	}
	protected virtual unsafe void WriteIndexes(BitmapData sourceData, Bitmap output, int width, int height, Rectangle bounds)
	{
		BitmapData bitmapData = null;
		try
		{
			bitmapData = output.LockBits(bounds, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			IntPtr scan = sourceData.Scan0;
			byte* ptr = (byte*)((void*)scan);
			int* ptr2 = (int*)ptr;
			IntPtr scan2 = bitmapData.Scan0;
			byte* ptr3 = (byte*)((void*)scan2);
			byte* ptr4 = ptr3;
			// Seeding b and num from the first pixel lets the loop reuse the last index while
			// consecutive pixels have the same ARGB value. ComputeIndex therefore runs once per
			// run of equal colours.
			byte b = this.ComputeIndex((Pixel2*)ptr2);
			*ptr4 = b;
			int num = *ptr2;
			for (int i = 0; i < height; i++)
			{
				ptr2 = (int*)ptr;
				ptr4 = ptr3;
				for (int j = 0; j < width; j++)
				{
					if (num != *ptr2)
					{
						b = this.ComputeIndex((Pixel2*)ptr2);
						num = *ptr2;
					}
					*ptr4 = b;
					ptr2++;
					ptr4++;
				}
				ptr += sourceData.Stride;
				// Each buffer advances by its own stride, since a pixel is four bytes in the
				// source and one byte in the output.
				ptr3 += bitmapData.Stride;
			}
		}
		finally
		{
			output.UnlockBits(bitmapData);
		}
	}
	protected virtual unsafe void VisitPixel(Pixel2* pixel)
	{
	}

	/// <summary>
	/// Blue, Green, Red and Alpha at offsets 0 to 3 overlay Argb, matching the byte order of a
	/// 32bpp ARGB pixel on a little-endian machine.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal struct Pixel2
	{
		[FieldOffset(0), System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public byte Blue;
		[FieldOffset(1), System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public byte Green;
		[FieldOffset(2), System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public byte Red;
		[FieldOffset(3), System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public byte Alpha;
		[FieldOffset(0), System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public int Argb;
		public Color ToColor()
		{
			return Color.FromArgb((int)this.Alpha, (int)this.Red, (int)this.Green, (int)this.Blue);
		}
	}
}
