/*
 * Helpers for image bytes and SkiaSharp bitmaps. AddResolutionChunk returns a new PNG array with a
 * pHYs chunk before the first IDAT chunk, SetResolution writes fixed header bytes in place, and
 * the bitmap methods return bitmaps the caller must dispose.
 */
using System;
using System.Text;

internal sealed class PngImageHelper
{
	internal static byte[] AddResolutionChunk(byte[] a, float x)
	{
		// A null array, an array of 20 bytes or fewer, or data without the PNG letters at offsets
		// 1 to 3 comes back unchanged.
		if (a != null)
		{
			if (a.Length > 20)
			{
				if (a[1] != 80 || a[2] != 78 || a[3] != 71)
				{
					return a;
				}

				int pivot = 0;
				int len = a.Length;
				byte[] search = { 73, 68, 65, 84 };

				for (int i = 0; i < len; i++)
				{
					if (a[i] == search[0] && i + 1 < len && a[i + 1] == search[1] && i + 2 < len && a[i + 2] == search[2] && i + 3 < len && a[i + 3] == search[3])
					{
						// Steps back over the 4-byte length field so the new chunk goes before the
						// whole IDAT chunk. A pivot of 0 or less, including when no IDAT is found,
						// returns the input.
						pivot = i - 4;
						break;
					}
				}

				if (pivot <= 0)
				{
					return a;
				}

				// Converts dots per inch to pixels per metre, truncated, as 8 hex digits: 96 gives
				// 3779, which is "00000ec3".
				string v = Convert.ToString((int)(x / 0.0254f), 16).PadLeft(8, '0');

				// The inserted chunk is the length 9, "pHYs", then the same big-endian value for X
				// and Y, then unit 1, which means metres, then the CRC.
				byte[] phys = new byte[] { 0, 0, 0, 9, 112, 72, 89, 115, Convert.ToByte(v.Substring(0, 2), 16), Convert.ToByte(v.Substring(2, 2), 16), Convert.ToByte(v.Substring(4, 2), 16), Convert.ToByte(v.Substring(6, 2), 16), Convert.ToByte(v.Substring(0, 2), 16), Convert.ToByte(v.Substring(2, 2), 16), Convert.ToByte(v.Substring(4, 2), 16), Convert.ToByte(v.Substring(6, 2), 16), 1, 0, 0, 0, 0 };
				// The CRC covers the 13 bytes from offset 4, which are the chunk type plus its
				// data, and fills the final four bytes.
				Array.Copy(new Crc32Hash(0xEDB88320, 0xFFFFFFFF).ComputeHash(phys, 4, 13), 0, phys, 17, 4);

				byte[] outs = new byte[len + phys.Length];

				int j = 0;
				for (; j < pivot; j++)
				{
					outs[j] = a[j];
				}

				for (int k = 0; k < phys.Length; k++)
				{
					outs[j] = phys[k];
					++j;
				}

				for (; pivot < len; pivot++)
				{
					outs[j] = a[pivot];
					++j;
				}

				return outs;
			}
		}

		return a;
	}

	internal static void SetResolution(ref byte[] a, float x)
	{
		if (a != null)
		{
			if (a.Length > 20)
			{
				// Sets byte 13 to 1 and writes the rounded value big-endian into both 14-15 and
				// 16-17, so 96 gives 00 60.
				a[13] = 1;

				string v = Convert.ToString((int)Math.Round(x, 0, MidpointRounding.AwayFromZero), 16).PadLeft(4, '0');

				a[14] = a[16] = Convert.ToByte(v.Substring(0, 2), 16);

				a[15] = a[17] = Convert.ToByte(v.Substring(2, 2), 16);
			}
		}
	}

	internal static SkiaSharp.SKBitmap RenderText(string a)
	{
		a = ResourceStrings2.GetString(1460785550) + a;

		{
			var objPaint = new SkiaSharp.SKPaint();

			try
			{
				objPaint.SubpixelText = true;
				objPaint.IsAntialias = true;
				objPaint.Color = SkiaSharp.SKColors.DarkRed;
				objPaint.Typeface = SkiaSharp.SKTypeface.FromFamilyName(ResourceStrings2.GetString(1460785552));
				objPaint.TextSize = BarcodeMath.ScaleAndRound(0.1388888955116272, 96d);

				SkiaSharp.SKRect sTextSize = new SkiaSharp.SKRect();

				objPaint.MeasureText(a, ref sTextSize);

				const int additionalWidth = +6;
				// Adding 6 to the right and bottom leaves a 3-pixel margin on each side, matching
				// the drawing offset of 3.
				sTextSize.Right += additionalWidth;
				sTextSize.Bottom += +6;

				var objBitmap = new SkiaSharp.SKBitmap((int)Math.Round(sTextSize.Width, 0, MidpointRounding.AwayFromZero), (int)Math.Round(sTextSize.Height, 0, MidpointRounding.AwayFromZero));

				var objGraphics = new SkiaSharp.SKCanvas(objBitmap);
				try
				{
					objBitmap.Erase(SkiaSharp.SKColors.White);

					// Subtracting Top, which is negative above the baseline, lowers the baseline
					// so the text's top sits 3 pixels below the edge.
					objGraphics.DrawText(a, 3, 3 - sTextSize.Top, objPaint);
				}
				finally { objGraphics.Dispose(); }

				return objBitmap;
			}
			finally
			{
				objPaint.Dispose();
			}
		}
	}

	internal static SkiaSharp.SKBitmap CreateBlankBitmap()
	{
		var objBitmap = new SkiaSharp.SKBitmap(1, 1);
		objBitmap.Erase(SkiaSharp.SKColors.Transparent);
		return objBitmap;
	}
}
