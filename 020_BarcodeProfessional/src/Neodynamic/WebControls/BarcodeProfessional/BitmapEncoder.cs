/*
 * Turns a bitmap into a two-tone image, either by a brightness threshold or by error-diffusion
 * dithering. It then either writes the image to a stream as a packed one-bit raster or redraws it
 * as a new black-on-background bitmap. Both public paths copy every pixel's ARGB value in
 * row-major order and run ApplyDithering or ApplyThreshold with white as the light color. They
 * then classify the result again with GetBit at a fixed threshold of 30. Brightness is always the
 * plain average of red, green and blue, ignoring alpha.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class BitmapEncoder {
		/// <summary>
		/// Integer average of the three color channels; for example 200, 100 and 30 give 110.
		/// </summary>
		private static int GetBrightness(int argb) {
			int red = (argb >> 16) & 255;
			int green = (argb >> 8) & 255;
			int blue = argb & 255;
			return (red + green + blue) / 3;
		}

		/// <summary>
		/// Returns one of two resource strings: the first when the average brightness is at or
		/// below threshold, the second when it is above; callers compare against the second to pick
		/// the light pixels.
		/// </summary>
		private static string GetBit(int argb, int threshold) {
			int red = (argb >> 16) & 255;
			int green = (argb >> 8) & 255;
			int blue = argb & 255;
			if ((red + green + blue) / 3 <= threshold) {
				return ResourceStrings.GetString(2108218394);
			}
			return ResourceStrings.GetString(2108214146);
		}

		/// <summary>
		/// Works in row-major order: each cell is snapped to 255 or 0 against threshold, and its
		/// rounding error is spread to two cells on the right and five cells in each of the next
		/// two rows. The twelve weights add up to 42, so the whole error is passed on unless part
		/// of that neighbourhood lies outside the image, where that share is dropped. The input
		/// array is overwritten and returned.
		/// </summary>
		private static int[] ApplyDithering(int[] pixels, int width, int height, int threshold, Color color, bool invert) {
			int y, x;
			double[] levels = new double[width * height];
			for (int i = 0; i < width * height; i++) {
				levels[i] = GetBrightness(pixels[i]);
			}
			double divisor = 42.0;
			for (y = 0; y < height; y++) {
				for (x = 0; x < width; x++) {
					double original = levels[y * width + x];
					if (levels[y * width + x] > threshold) {
						levels[y * width + x] = 255.0;
					} else {
						levels[y * width + x] = 0.0;
					}
					double error = original - levels[y * width + x];
					if (x < width - 1) {
						levels[y * width + x + 1] = levels[y * width + x + 1] + 8.0 / divisor * error;
					}
					if (x < width - 2) {
						levels[y * width + x + 2] = levels[y * width + x + 2] + 4.0 / divisor * error;
					}
					if (y < height - 1 && x > 1) {
						levels[(y + 1) * width + x - 2] = levels[(y + 1) * width + x - 2] + 2.0 / divisor * error;
					}
					if (y < height - 1 && x > 0) {
						levels[(y + 1) * width + x - 1] = levels[(y + 1) * width + x - 1] + 4.0 / divisor * error;
					}
					if (y < height - 1) {
						levels[(y + 1) * width + x] = levels[(y + 1) * width + x] + 8.0 / divisor * error;
					}
					if (y < height - 1 && x < width - 1) {
						levels[(y + 1) * width + x + 1] = levels[(y + 1) * width + x + 1] + 4.0 / divisor * error;
					}
					if (y < height - 1 && x < width - 2) {
						levels[(y + 1) * width + x + 2] = levels[(y + 1) * width + x + 2] + 2.0 / divisor * error;
					}
					if (y < height - 2 && x > 1) {
						levels[(y + 2) * width + x - 2] = levels[(y + 2) * width + x - 2] + 1.0 / divisor * error;
					}
					if (y < height - 2 && x > 0) {
						levels[(y + 2) * width + x - 1] = levels[(y + 2) * width + x - 1] + 2.0 / divisor * error;
					}
					if (y < height - 2) {
						levels[(y + 2) * width + x] = levels[(y + 2) * width + x] + 4.0 / divisor * error;
					}
					if (y < height - 2 && x < width - 1) {
						levels[(y + 2) * width + x + 1] = levels[(y + 2) * width + x + 1] + 2.0 / divisor * error;
					}
					if (y < height - 2 && x < width - 2) {
						levels[(y + 2) * width + x + 2] = levels[(y + 2) * width + x + 2] + 1.0 / divisor * error;
					}
				}
			}
			// Every level is now 0 or 255, because a cell only receives error before its own turn.
			// The int goes to GetBit as if it were ARGB: 255 sits in the blue channel and averages
			// 85, while 0 averages 0. With the callers' threshold of 30, the 255 cells take color
			// and the 0 cells turn black; invert swaps the two.
			for (int i = 0; i < width * height; i++) {
				int value = (int)levels[i];
				if (!invert) {
					if (ResourceStrings.GetString(2108214146).Equals(BitmapEncoder.GetBit(value, threshold))) {
						pixels[i] = color.ToArgb();
					} else {
						pixels[i] = Color.Black.ToArgb();
					}
				} else {
					if (ResourceStrings.GetString(2108214146).Equals(BitmapEncoder.GetBit(value, threshold))) {
						pixels[i] = Color.Black.ToArgb();
					} else {
						pixels[i] = color.ToArgb();
					}
				}
			}
			return pixels;
		}

		/// <summary>
		/// Classifies each original pixel into a new array, leaving the input untouched: brighter
		/// than threshold gives color, otherwise black, and invert swaps them.
		/// </summary>
		private static int[] ApplyThreshold(int[] pixels, int width, int height, int threshold, Color color, bool invert) {
			int[] result = new int[width * height];
			int index = 0;
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					if (!invert) {
						if (ResourceStrings.GetString(2108214146).Equals(BitmapEncoder.GetBit(pixels[index], threshold))) {
							result[index++] = color.ToArgb();
						} else {
							result[index++] = Color.Black.ToArgb();
						}
					} else {
						if (ResourceStrings.GetString(2108214146).Equals(BitmapEncoder.GetBit(pixels[index], threshold))) {
							result[index++] = Color.Black.ToArgb();
						} else {
							result[index++] = color.ToArgb();
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes value in big-endian groups of seven bits, one byte per group, with the high bit
		/// set on every byte except the last. For example 300 is 100101100 in binary and is written
		/// as 0x82 then 0x2C; 0 is written as a single zero byte.
		/// </summary>
		private static void WriteMultiByteInteger(Stream stream, int value) {
			string bits = Convert.ToString(value, 2);
			int bitCount = bits.Length;
			int byteCount = bitCount / 7;
			if (bitCount % 7 != 0) {
				byteCount++;
			}
			int[] bytes = new int[byteCount];
			int position = bitCount;
			for (int i = byteCount - 1; i >= 0; i--) {
				var group = new StringBuilder();
				for (int j = 0; j < 7; j++) {
					if ((--position) < 0) {
						group.Insert(0, '0');
					} else {
						group.Insert(0, bits[position]);
					}
				}
				if (i == byteCount - 1) {
					group.Insert(0, '0');
				} else {
					group.Insert(0, '1');
				}
				bytes[i] = Convert.ToInt32(group.ToString(), 2);
			}
			for (int i = 0; i < bytes.Length; i++) {
				stream.WriteByte(Convert.ToByte(bytes[i]));
			}
		}

		/// <summary>
		/// Disposes bitmap after reading it, so the caller must not use it afterwards. The stream
		/// gets two zero bytes, then width and height as multi-byte integers, then the rows from
		/// top to bottom at one bit per pixel.
		/// </summary>
		public static void WriteBitmap(Bitmap bitmap, Stream stream, bool dither, int threshold) {
			string bits;
			int width = bitmap.Width;
			int height = bitmap.Height;
			int x, y, row, column;
			int[] pixels = new int[width * height];
			int index = 0;
			for (y = 0; y < height; y++) {
				for (x = 0; x < width; x++) {
					pixels[index] = bitmap.GetPixel(x, y).ToArgb();
					index++;
				}
			}
			bitmap.Dispose();
			int[] result;
			if (dither) {
				// The dithered path always uses 30; the threshold argument only reaches the
				// non-dithered path.
				result = BitmapEncoder.ApplyDithering(pixels, width, height, 30, Color.White, false);
			} else {
				result = BitmapEncoder.ApplyThreshold(pixels, width, height, threshold, Color.White, false);
			}
			stream.WriteByte((byte)0);
			stream.WriteByte((byte)0);
			BitmapEncoder.WriteMultiByteInteger(stream, width);
			BitmapEncoder.WriteMultiByteInteger(stream, height);
			bits = string.Empty;
			for (row = 0; row < height; row++) {
				for (column = 0; column < width; column++) {
					// Result pixels are pure white or black, so GetBit at 30 separates them: white
					// averages 255 and black averages 0. Every eight collected characters are
					// parsed as a base-2 byte.
					bits += BitmapEncoder.GetBit(result[row * width + column], 30);
					if (bits.Length == 8) {
						stream.WriteByte(Convert.ToByte(bits, 2));
						bits = string.Empty;
					}
				}
				// Fills a partial byte at the end of each row so every row starts on a byte
				// boundary; a row 10 pixels wide takes two bytes, the second holding two pixels
				// and six padding bits.
				if (bits.Length > 0) {
					int padding = 8 - bits.Length;
					for (int i = 0; i < padding; i++) {
						bits += ResourceStrings.GetString(2108218394);
					}
					stream.WriteByte(Convert.ToByte(bits, 2));
					bits = string.Empty;
				}
			}
		}

		/// <summary>
		/// Performs the same conversion as WriteBitmap but draws the result on a new bitmap of
		/// equal size cleared to background; the input bitmap is not disposed here, and the caller
		/// owns the returned bitmap.
		/// </summary>
		internal static Bitmap RenderBitmap(Bitmap bitmap, Color background, bool dither, int threshold) {
			int width = bitmap.Width;
			int height = bitmap.Height;
			int[] pixels = new int[width * height];
			int x = 0;
			for (int row = 0; row < height; row++) {
				for (int column = 0; column < width; column++) {
					pixels[x] = bitmap.GetPixel(column, row).ToArgb();
					x++;
				}
			}
			int[] result;
			if (dither) {
				result = BitmapEncoder.ApplyDithering(pixels, width, height, 30, Color.White, false);
			} else {
				result = BitmapEncoder.ApplyThreshold(pixels, width, height, threshold, Color.White, false);
			}
			int y;
			Bitmap output = new Bitmap(width, height);
			Graphics graphics = Graphics.FromImage(output);
			graphics.PageUnit = GraphicsUnit.Pixel;
			graphics.PageScale = 1f;
			graphics.Clear(background);
			x = 0;
			y = 0;
			for (int i = 0; i < result.Length; i++) {
				// Color.White.ToArgb() is -1, so every pixel that did not come out white is
				// painted as a one-pixel black square, and white pixels leave the background
				// showing.
				if (result[i] != -1) {
					graphics.FillRectangle(Brushes.Black, x, y, 1, 1);
				}
				// Keeps x and y in step with the row-major index, wrapping to the next row after
				// column width - 1.
				if (x == width - 1) {
					x = 0;
					y++;
				} else {
					x++;
				}
			}
			graphics.Dispose();
			return output;
		}
	}
}
