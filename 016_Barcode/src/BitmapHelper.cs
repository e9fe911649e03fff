/*
 * Moves pixel bytes between a locked GDI+ bitmap and separate channel matrices, single Color
 * values or an array of ARGB integers, through unsafe pointers. Callers lock with LockBitmap, pass
 * the BitmapData to the copy or pixel methods, then call UnlockBitmap with the same bitmap and
 * data. ToArgbArray and FromArgbArray lock and unlock for themselves. Only 24bppRgb and 32bppArgb
 * are decoded, and the channel copiers step three bytes per pixel for any format other than
 * 32bppArgb.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// GDI+ stores 24- and 32-bit pixels as B, G, R(, A) bytes. Rows start Stride bytes apart because
/// each row may be padded.
/// </summary>
/// <summary>Which channels of a bitmap ReadChannels and WriteChannels copy.</summary>
internal enum ChannelMask
{
	All,
	Red,
	Green,
	Blue,
	Alpha
}

internal sealed class BitmapHelper
{
	public static BitmapData LockBitmap(Bitmap bitmap)
	{
		return BitmapHelper.LockBitmap(bitmap, ImageLockMode.ReadWrite);
	}

	/// <summary>
	/// Locks the whole bitmap in its own pixel format, so the bytes behind Scan0 keep that layout
	/// with no conversion.
	/// </summary>
	public static BitmapData LockBitmap(Bitmap bitmap, ImageLockMode lockMode)
	{
		return bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), lockMode, bitmap.PixelFormat);
	}

	public static void UnlockBitmap(Bitmap bitmap, BitmapData data)
	{
		bitmap.UnlockBits(data);
	}

	public static void ReadChannels(Bitmap bitmap, BitmapData data, ref MatrixHolder channels)
	{
		BitmapHelper.ReadChannels(bitmap, data, ref channels, ChannelMask.All);
	}

	/// <summary>
	/// Allocates a fresh [x, y] matrix for each selected channel: first red, second green, third
	/// blue, fourth alpha. Slots that are not selected keep their old contents. With All on a
	/// 24-bit bitmap the alpha matrix is still allocated but stays all zero.
	/// </summary>
	public unsafe static void ReadChannels(Bitmap bitmap, BitmapData data, ref MatrixHolder channels, ChannelMask mask)
	{
		if (mask == ChannelMask.All || mask == ChannelMask.Red)
		{
			channels.SetFirstMatrix(new byte[bitmap.Width, bitmap.Height]);
		}
		if (mask == ChannelMask.All || mask == ChannelMask.Green)
		{
			channels.SetSecondMatrix(new byte[bitmap.Width, bitmap.Height]);
		}
		if (mask == ChannelMask.All || mask == ChannelMask.Blue)
		{
			channels.SetThirdMatrix(new byte[bitmap.Width, bitmap.Height]);
		}
		if (mask == ChannelMask.All || mask == ChannelMask.Alpha)
		{
			channels.SetFourthMatrix(new byte[bitmap.Width, bitmap.Height]);
		}
		PixelFormat pixelFormat = data.PixelFormat;
		for (int i = 0; i < bitmap.Height; i++)
		{
			byte* ptr = (byte*)((void*)data.Scan0) + i * data.Stride;
			for (int j = 0; j < bitmap.Width; j++)
			{
				if (mask == ChannelMask.All || mask == ChannelMask.Blue)
				{
					channels.GetThirdMatrix()[j, i] = *ptr;
				}
				// The pointer moves past every byte, selected or not, so the next channel of the
				// pixel stays aligned.
				ptr++;
				if (mask == ChannelMask.All || mask == ChannelMask.Green)
				{
					channels.GetSecondMatrix()[j, i] = *ptr;
				}
				ptr++;
				if (mask == ChannelMask.All || mask == ChannelMask.Red)
				{
					channels.GetFirstMatrix()[j, i] = *ptr;
				}
				ptr++;
				if (pixelFormat == PixelFormat.Format32bppArgb)
				{
					if (mask == ChannelMask.All || mask == ChannelMask.Alpha)
					{
						channels.GetFourthMatrix()[j, i] = *ptr;
					}
					ptr++;
				}
			}
		}
	}

	public static void WriteChannels(Bitmap bitmap, BitmapData data, ref MatrixHolder channels)
	{
		BitmapHelper.WriteChannels(bitmap, data, ref channels, ChannelMask.All);
	}

	/// <summary>
	/// Writes only the selected channels and leaves the other bytes of each pixel as they were. The
	/// selected matrices must already be at least Width by Height, as ReadChannels makes them, and
	/// data needs write access.
	/// </summary>
	public unsafe static void WriteChannels(Bitmap bitmap, BitmapData data, ref MatrixHolder channels, ChannelMask mask)
	{
		PixelFormat pixelFormat = data.PixelFormat;
		for (int i = 0; i < bitmap.Height; i++)
		{
			byte* ptr = (byte*)((void*)data.Scan0) + i * data.Stride;
			for (int j = 0; j < bitmap.Width; j++)
			{
				if (mask == ChannelMask.All || mask == ChannelMask.Blue)
				{
					*ptr = channels.GetThirdMatrix()[j, i];
				}
				ptr++;
				if (mask == ChannelMask.All || mask == ChannelMask.Green)
				{
					*ptr = channels.GetSecondMatrix()[j, i];
				}
				ptr++;
				if (mask == ChannelMask.All || mask == ChannelMask.Red)
				{
					*ptr = channels.GetFirstMatrix()[j, i];
				}
				ptr++;
				if (pixelFormat == PixelFormat.Format32bppArgb)
				{
					if (mask == ChannelMask.All || mask == ChannelMask.Alpha)
					{
						*ptr = channels.GetFourthMatrix()[j, i];
					}
					ptr++;
				}
			}
		}
	}

	/// <summary>
	/// There is no bounds check, so x and y must lie inside the locked area. In a 32-bit image x =
	/// 2 starts at byte y * Stride + 8. 24-bit pixels come back with alpha 255, and other formats
	/// give Color.Empty.
	/// </summary>
	public unsafe static Color GetPixel(BitmapData data, int x, int y)
	{
		if (data.PixelFormat == PixelFormat.Format32bppArgb)
		{
			byte* ptr = (byte*)((void*)data.Scan0) + y * data.Stride + x * 4;
			return Color.FromArgb((int)ptr[3], (int)ptr[2], (int)ptr[1], (int)(*ptr));
		}
		if (data.PixelFormat == PixelFormat.Format24bppRgb)
		{
			byte* ptr2 = (byte*)((void*)data.Scan0) + y * data.Stride + x * 3;
			return Color.FromArgb((int)ptr2[2], (int)ptr2[1], (int)(*ptr2));
		}
		return Color.Empty;
	}

	/// <summary>
	/// There is no bounds check. A 24-bit target drops the alpha byte, and for any other format
	/// nothing is written.
	/// </summary>
	public unsafe static void SetPixel(BitmapData data, int x, int y, Color color)
	{
		if (data.PixelFormat == PixelFormat.Format32bppArgb)
		{
			byte* ptr = (byte*)((void*)data.Scan0) + y * data.Stride + x * 4;
			*ptr = color.B;
			ptr[1] = color.G;
			ptr[2] = color.R;
			ptr[3] = color.A;
		}
		if (data.PixelFormat == PixelFormat.Format24bppRgb)
		{
			byte* ptr2 = (byte*)((void*)data.Scan0) + y * data.Stride + x * 3;
			*ptr2 = color.B;
			ptr2[1] = color.G;
			ptr2[2] = color.R;
		}
	}

	/// <summary>
	/// Returns pixels row by row at index y * Width + x, so in a 10-wide image pixel (3, 2) is at
	/// index 23. A bitmap that is not 32bppArgb is unlocked first, then rejected with
	/// ArgumentException.
	/// </summary>
	public unsafe static int[] ToArgbArray(Bitmap bitmap)
	{
		BitmapData bitmapData = BitmapHelper.LockBitmap(bitmap, ImageLockMode.ReadOnly);
		if (bitmapData.PixelFormat != PixelFormat.Format32bppArgb)
		{
			BitmapHelper.UnlockBitmap(bitmap, bitmapData);
			throw new ArgumentException();
		}
		int[] array = new int[bitmap.Width * bitmap.Height];
		byte* ptr = (byte*)((void*)bitmapData.Scan0);
		int index = 0;
		for (int i = 0; i < bitmap.Height; i++)
		{
			for (int j = 0; j < bitmap.Width; j++)
			{
				byte b = *ptr;
				ptr++;
				byte g = *ptr;
				ptr++;
				byte r = *ptr;
				ptr++;
				byte a = *ptr;
				ptr++;
				array[index] = Color.FromArgb((int)a, (int)r, (int)g, (int)b).ToArgb();
				index++;
			}
		}
		BitmapHelper.UnlockBitmap(bitmap, bitmapData);
		return array;
	}

	/// <summary>
	/// Reverses ToArgbArray: pixels must hold Width * Height values in the same row order, and four
	/// bytes are written per pixel whatever the bitmap's format.
	/// </summary>
	public unsafe static void FromArgbArray(Bitmap bitmap, int[] pixels)
	{
		BitmapData bitmapData = BitmapHelper.LockBitmap(bitmap, ImageLockMode.ReadWrite);
		byte* ptr = (byte*)((void*)bitmapData.Scan0);
		int index = 0;
		for (int i = 0; i < bitmap.Height; i++)
		{
			for (int j = 0; j < bitmap.Width; j++)
			{
				Color color = Color.FromArgb(pixels[index]);
				*ptr = color.B;
				ptr++;
				*ptr = color.G;
				ptr++;
				*ptr = color.R;
				ptr++;
				*ptr = color.A;
				ptr++;
				index++;
			}
		}
		BitmapHelper.UnlockBitmap(bitmap, bitmapData);
	}
}
