/*
 * Turns GDI+ bitmaps into the indexed and raw forms used for barcode output: a 216-colour 8 bpp
 * image with optional serpentine error diffusion, a 1 bpp black-and-white image, and a
 * run-length-encoded monochrome PCX byte array, plus TIFF encoder lookup and compression mapping.
 * The 8 bpp path locks the source as 32 bpp ARGB and computes palette indexes that match the
 * colour cube CreateRGB16Palette builds. It then disposes the source. The PCX path goes through
 * ToBoolMatrix, which pads each row to a multiple of 8 pixels, and CreatePcxPixel, which packs
 * eight of those pixels into each encoded byte.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class BitmapFormatConverter
{
	/// <summary>
	/// Quantizes the colors of the input image to an indexed palette.
	/// </summary>
	/// <param name="image"><see cref="System.Drawing.Bitmap"/> to quantize.</param>
	/// <returns>The quantized <see cref="System.Drawing.Bitmap"/>.</returns>
	public static Bitmap QuantizeToPalette(Bitmap image)
	{
		return (new ColorQuantizer(byte.MaxValue, 8)).Quantize(image);
	}

	/// <summary>
	/// Converts the input image to an 8 bpp indexed image using a 216 colors palette, optionally with dither.
	/// The input image is disposed.
	/// </summary>
	/// <param name="image"><see cref="System.Drawing.Bitmap"/> to convert.</param>
	/// <param name="useDither">True to use dither.</param>
	/// <param name="noErrorDiffusion">True to diffuse the error only along the current row.</param>
	/// <returns>The 8 bpp indexed <see cref="System.Drawing.Bitmap"/>.</returns>
	public static Bitmap FloydSteinbergDither(Bitmap image, bool useDither, bool noErrorDiffusion)
	{
		unsafe
		{
			Bitmap unmanagedImage = null;
			Bitmap managedImage = null;
			BitmapData bitmapData = null;
			BitmapData dstData = null;

			try
			{
				// The output palette puts red, green and blue levels 0-5 at index r*36+g*6+b,
				// matching the index computed for each pixel below; index 255 is the transparent
				// entry.
				managedImage = new Bitmap(image.Width, image.Height, PixelFormat.Format8bppIndexed);
				managedImage.Palette = CreateRGB16Palette(); ;

				// The source is locked ReadWrite because the dither pass adds diffused error
				// straight into pixels not yet visited, changing the caller's image data before it
				// is disposed.
				bitmapData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				dstData = managedImage.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

				IntPtr srcPtr = bitmapData.Scan0;
				IntPtr dstPtr = dstData.Scan0;

				byte* src = null, dst = null;
				byte* src2 = null, dst2 = null;
				int width = image.Width;
				int height = image.Height;

				if (useDither)
				{
					for (int y = 0; y < height; y++)
					{
						// Odd rows run left to right, and even rows, including the first, run
						// right to left, so the error spreads in alternating directions.
						if (y % 2 == 1)
						{
							src = (byte*)(void*)srcPtr;
							dst = (byte*)(void*)dstPtr;

							for (int x = 0; x < width; x++)
							{
								byte alpha = src[3];
								// oldalpha is 255 minus alpha (truncated) and is added to every
								// channel, so the less opaque a pixel is, the closer it is pushed
								// to white.
								int oldalpha = (int)(255 * (1.0 - (alpha / 255.0)));

								byte r = Clamp(src[2], oldalpha);
								byte g = Clamp(src[1], oldalpha);
								byte b = Clamp(src[0], oldalpha);

								// The remainder below the next lower 51-step level is the error to
								// spread; r = 100 maps to level 1 (51) and leaves er = 49.
								int er = r % 51;
								int eg = g % 51;
								int eb = b % 51;

								byte* ptr = src;

								// diffuse error of doing filter
								if (x + 1 < width)
								{
									unsafe
									{
										// ptr[4..6] are the B, G, R bytes of the pixel to the
										// right; it gets 7/16 of the error, so er = 49 adds
										// 49*7>>4 = 21.
										ptr[6] = Clamp(ptr[6], ((er * 7) >> 4));
										ptr[5] = Clamp(ptr[5], ((eg * 7) >> 4));
										ptr[4] = Clamp(ptr[4], ((eb * 7) >> 4));
									}
								}

								// Moves ptr to the pixel below and to the left, so below-left is
								// ptr[0..2], directly below is ptr[4..6] and below-right is
								// ptr[8..10], taking 3, 5 and 1 sixteenths.
								ptr += (bitmapData.Stride - 4);

								if (!noErrorDiffusion)
								{
									if (y + 1 < height)
									{
										if (x > 0)
										{
											ptr[2] = Clamp(ptr[2], ((er * 3) >> 4));
											ptr[1] = Clamp(ptr[1], ((eg * 3) >> 4));
											ptr[0] = Clamp(ptr[0], ((eb * 3) >> 4));
										}

										ptr[6] = Clamp(ptr[6], ((er * 5) >> 4));
										ptr[5] = Clamp(ptr[5], ((eg * 5) >> 4));
										ptr[4] = Clamp(ptr[4], ((eb * 5) >> 4));

										if (x + 1 < width)
										{
											ptr[10] = Clamp(ptr[10], ((er * 1) >> 4));
											ptr[9] = Clamp(ptr[9], ((eg * 1) >> 4));
											ptr[8] = Clamp(ptr[8], ((eb * 1) >> 4));
										}
									}
								}

								// Pixels at most half opaque take the transparent palette entry;
								// others get their cube index, at most 5*36+5*6+5 = 215.
								if (alpha <= 127)
								{
									dst[0] = 255; //transparent index
								}
								else
								{
									dst[0] = (byte)(r / 51 * 36 + g / 51 * 6 + b / 51);
								}

								src += 4;
								dst++;
							}
						}
						else
						{
							src = (byte*)(void*)srcPtr + ((width - 1) * 4);
							dst = (byte*)(void*)dstPtr + (width - 1);

							for (int x = width - 1; x >= 0; x--)
							{
								byte alpha = src[3];
								int oldalpha = (int)(255 * (1.0 - (alpha / 255.0)));

								byte r = Clamp(src[2], oldalpha);
								byte g = Clamp(src[1], oldalpha);
								byte b = Clamp(src[0], oldalpha);

								byte er = (byte)(r % 51);
								byte eg = (byte)(g % 51);
								byte eb = (byte)(b % 51);

								// In the right-to-left pass the next pixel is the one to the left,
								// so ptr starts one pixel back and that neighbour takes 7/16.
								byte* ptr = src - 4;

								// diffuse error of doing filter
								if (x > 0)
								{
									unsafe
									{
										ptr[2] = Clamp(ptr[2], ((er * 7) >> 4));
										ptr[1] = Clamp(ptr[1], ((eg * 7) >> 4));
										ptr[0] = Clamp(ptr[0], ((eb * 7) >> 4));
									}
								}

								// Adding a full stride lands on the pixel below-left; the weights
								// mirror the other pass, with 1/16 below-left, 5/16 below and 3/16
								// below-right.
								ptr += bitmapData.Stride;

								if (!noErrorDiffusion)
								{
									if (y + 1 < height)
									{
										if (x > 0)
										{
											ptr[2] = Clamp(ptr[2], ((er * 1) >> 4));
											ptr[1] = Clamp(ptr[1], ((eg * 1) >> 4));
											ptr[0] = Clamp(ptr[0], ((eb * 1) >> 4));
										}

										ptr[6] = Clamp(ptr[6], ((er * 5) >> 4));
										ptr[5] = Clamp(ptr[5], ((eg * 5) >> 4));
										ptr[4] = Clamp(ptr[4], ((eb * 5) >> 4));

										if (x + 1 < width)
										{
											ptr[10] = Clamp(ptr[10], ((er * 3) >> 4));
											ptr[9] = Clamp(ptr[9], ((eg * 3) >> 4));
											ptr[8] = Clamp(ptr[8], ((eb * 3) >> 4));
										}
									}
								}

								if (alpha <= 127)
								{
									dst[0] = 255; //transparent index
								}
								else
								{
									dst[0] = (byte)(r / 51 * 36 + g / 51 * 6 + b / 51);
								}

								src -= 4;
								dst--;
							}
						}

						// Row pointers move by one stride whatever the direction, since each pass
						// sets its own starting point within the row.
						srcPtr += bitmapData.Stride;
						dstPtr += dstData.Stride;
					}//next y
				}
				else
				{
					//No Dither, straight quantization
					src2 = (byte*)(void*)srcPtr;
					dst2 = (byte*)(void*)dstPtr;
					int width2 = image.Width;
					int height2 = image.Height;

					// These are the padding bytes at the end of each row, skipped after the last
					// pixel so the walk stays aligned with the start of the next row.
					int srcStride2 = bitmapData.Stride - (image.Width * 4);
					int dstStride2 = dstData.Stride - image.Width;

					for (int y = 0; y < height2; y++)
					{
						for (int x = 0; x < width2; x++)
						{
							byte alpha = src2[3];
							int oldalpha = (int)(255 * (1.0 - (alpha / 255.0)));

							byte r = Clamp(src2[2], oldalpha);
							byte g = Clamp(src2[1], oldalpha);
							byte b = Clamp(src2[0], oldalpha);

							if (alpha <= 127)
							{
								dst2[0] = 255; //transparent index
							}
							else
							{
								dst2[0] = (byte)(r / 51 * 36 + g / 51 * 6 + b / 51);
							}

							src2 += 4;
							dst2++;
						}

						dst2 += dstStride2;
						src2 += srcStride2;
					}
				}
				unmanagedImage = managedImage;
			}
			catch
			{
				// The output is unlocked here and dstData is cleared so the finally block does not
				// unlock it a second time; the half-built bitmap is then disposed and the
				// exception rethrown.
				if (dstData != null && managedImage != null)
				{
					managedImage.UnlockBits(dstData);
					dstData = null;
				}

				if (managedImage != null)
				{
					managedImage.Dispose();
				}

				throw;
			}
			finally
			{
				if (bitmapData != null && image != null)
				{
					image.UnlockBits(bitmapData);
				}

				if (dstData != null && managedImage != null)
				{
					managedImage.UnlockBits(dstData);
				}

				// The input image is disposed on success and failure alike, so callers must not
				// use it after this call.
				if (image != null)
				{
					image.Dispose();
				}
			}
			return unmanagedImage;
		}
	}

	static ColorPalette CreateRGB16Palette()
	{
		// A ColorPalette is taken from a throwaway 8 bpp bitmap because the class has no public
		// constructor; its 256 entries are overwritten below.
		ColorPalette SinglePalette = GetPalette(8);

		int count = 0;
		// Levels 0, 51, 102, 153, 204 and 255 for each of red, green and blue give 6*6*6 = 216
		// entries, with red varying slowest.
		for (int x0 = 0; x0 <= 255; x0 += 51)
		{
			for (int x1 = 0; x1 <= 255; x1 += 51)
			{
				for (int x2 = 0; x2 <= 255; x2 += 51)
				{
					SinglePalette.Entries[count++] = Color.FromArgb(x0, x1, x2);
				}
			}
		}

		//fill rest with black
		for (; count < 255; count++)
		{
			SinglePalette.Entries[count] = Color.FromArgb(0, 0, 0);
		}
		//set index 255 as transparent
		SinglePalette.Entries[255] = Color.FromArgb(0, 255, 255, 255);

		return SinglePalette;
	}

	static ColorPalette GetPalette(int bpp)
	{
		// Any bpp other than 8, including 4, yields a 4 bpp (16-entry) palette; this initial 1 bpp
		// value is always replaced by the switch.
		PixelFormat pixelFormat = PixelFormat.Format1bppIndexed;
		ColorPalette pixelPalette = null;
		switch (bpp)
		{
			case 4:
			default:
				pixelFormat = PixelFormat.Format4bppIndexed;
				break;
			case 8:
				pixelFormat = PixelFormat.Format8bppIndexed;
				break;
		}

		using (Bitmap temp = new Bitmap(1, 1, pixelFormat))
		{
			pixelPalette = temp.Palette;
		}

		return pixelPalette;
	}

	private static byte Clamp(byte color, int error)
	{
		// Adds with saturation: 250 + 21 gives 255, and a negative sum gives 0.
		int value = (color + error);
		if (value < 0)
			return 0;
		if (value > 255)
			return 255;
		return (byte)value;
	}

	static void SetPixelBlackAndWhite(int x, int y, BitmapData data, bool pixelValue)
	{
		unsafe
		{
			byte* baseAddress = (byte*)data.Scan0.ToPointer();
			// Each byte holds 8 pixels with the leftmost in the high bit: x = 10 is byte 1 of the
			// row, with mask 0x80 >> 2 = 0x20.
			int addr = (y * data.Stride) + (x >> 3);
			byte bit = (byte)(0x80 >> (x & 0x7));

			if (pixelValue)
				baseAddress[addr] |= bit;
			else
				baseAddress[addr] &= (byte)(bit ^ 0xff);
		}
	}

	/// <summary>
	/// Converts the input image to a 1 bpp black and white image.
	/// </summary>
	/// <param name="image"><see cref="System.Drawing.Bitmap"/> to convert.</param>
	/// <returns>The 1 bpp <see cref="System.Drawing.Bitmap"/>.</returns>
	public static Bitmap ToMonochrome(Bitmap image)
	{
		if (image != null)
		{
			Bitmap input = image;
			// Anything not already premultiplied 32 bpp is redrawn into a temporary copy so the
			// loop can read 4 bytes per pixel in B, G, R, A order.
			if (input.PixelFormat != PixelFormat.Format32bppPArgb)
			{
				Bitmap clone = new Bitmap(input.Width, input.Height, PixelFormat.Format32bppPArgb);
				using (Graphics gr = Graphics.FromImage(clone))
					gr.DrawImage(input, new Rectangle(0, 0, input.Width, input.Height), 0, 0, input.Width, input.Height, GraphicsUnit.Pixel);
				input = clone;
			}

			unsafe
			{
				BitmapData inputData = input.LockBits(new Rectangle(0, 0, input.Width, input.Height), ImageLockMode.ReadOnly, input.PixelFormat);
				Bitmap output = new Bitmap(input.Width, input.Height, PixelFormat.Format1bppIndexed);
				output.SetResolution(image.HorizontalResolution, image.VerticalResolution);
				BitmapData outputData = output.LockBits(new Rectangle(0, 0, output.Width, output.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

				for (int y = 0; y < input.Height; y++)
				{
					for (int x = 0; x < input.Width; x++)
					{
						byte* p = (byte*)(void*)inputData.Scan0 + (y * inputData.Stride) + (x * 4);
						Color c = Color.FromArgb(p[3], p[2], p[1], p[0]);
						// Only pixels whose HSL lightness exceeds 0.75 get their bit set, such as
						// grey 200,200,200 at about 0.78; darker ones are left as the new bitmap
						// holds them. Because the data is premultiplied, partly transparent pixels
						// read darker than their colour.
						if (c.GetBrightness() > 0.75f)
						{
							BitmapFormatConverter.SetPixelBlackAndWhite(x, y, outputData, true);
						}
					}
				}

				output.UnlockBits(outputData);
				input.UnlockBits(inputData);
				// Only the temporary copy is disposed; the caller keeps ownership of the image
				// passed in.
				if (input != image)
					input.Dispose();
				return output;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the TIFF <see cref="System.Drawing.Imaging.ImageCodecInfo"/> encoder.
	/// </summary>
	public static ImageCodecInfo FindTiffCodec()
	{
		ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
		for (int i = 0; i < imageEncoders.Length; i++)
		{
			// Matches on the format description; returns null when no installed encoder reports
			// TIFF.
			if (imageEncoders[i].FormatDescription == "TIFF")
			{
				return imageEncoders[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the appropriate <see cref="System.Drawing.Imaging.EncoderValue"/> for the specified <see cref="Neodynamic.SDK.Barcode.TiffCompression"/>.
	/// </summary>
	/// <param name="mode"><see cref="Neodynamic.SDK.Barcode.TiffCompression"/> mode.</param>
	public static EncoderValue MapTiffCompression(TiffCompression mode)
	{
		if (mode == TiffCompression.CCITT3)
			return EncoderValue.CompressionCCITT3;

		if (mode == TiffCompression.CCITT4)
			return EncoderValue.CompressionCCITT4;

		if (mode == TiffCompression.LZW)
			return EncoderValue.CompressionLZW;

		if (mode == TiffCompression.RLE)
			return EncoderValue.CompressionRle;

		// Any other mode falls back to uncompressed.
		return EncoderValue.CompressionNone;
	}

	/// <summary>
	/// Converts the input image to single-page PCX image.
	/// </summary>
	/// <param name="image"><see cref="System.Drawing.Bitmap"/> from which to create the PCX image.</param>
	/// <returns>The PCX image in bytes.</returns>
	public static Byte[] EncodePcx(Bitmap image)
	{
		if (image == null)
		{
			return null;
		}

		byte[] data = null;

		//get the clamped image to become bitmap-like
		bool[,] b = ToBoolMatrix(image);
		// ToBoolMatrix pads the width to a multiple of 8, so these are the padded Xmax and the
		// real Ymax, inclusive as the PCX header stores them; an image 13 pixels wide gives Xmax
		// 15.
		int clampedWidth = b.GetLength(0) - 1;
		int clampedHeight = b.GetLength(1) - 1;

		// Resolutions are truncated to whole dots per inch for the header.
		int hres = (int)image.HorizontalResolution, vres = (int)image.VerticalResolution;

		using (MemoryStream pcx = new MemoryStream())
		{
			//PCX header
			pcx.WriteByte(0x0A);
			// The first four bytes are the PCX manufacturer marker, the version, encoding 1 for
			// run-length and 1 bit per pixel; the 128-byte header continues with window,
			// resolution and palette fields.
			pcx.WriteByte(0);
			pcx.WriteByte(1);
			pcx.WriteByte(1);
			pcx.WriteByte(0);		//x start = 0
			pcx.WriteByte(0);		//x start = 0 , this means that 0,0 is the top left
			pcx.WriteByte(0);		//y start = 0
			pcx.WriteByte(0);		//y start = 0
			pcx.WriteByte((byte)(clampedWidth));
			pcx.WriteByte((byte)(clampedWidth >> 8));
			pcx.WriteByte((byte)(clampedHeight));
			pcx.WriteByte((byte)(clampedHeight >> 8));

			clampedWidth += 1;
			clampedHeight += 1;

			pcx.WriteByte((byte)(hres));
			pcx.WriteByte((byte)(hres >> 8));
			pcx.WriteByte((byte)(vres));
			pcx.WriteByte((byte)(vres >> 8));

			byte[] EGA = new byte[48];
			byte c1 = 255;
			// Palette entry 0 stays black and entry 1 is white, so a 1 bit in the image data shows
			// as white.
			EGA[3] = EGA[4] = EGA[5] = c1;

			pcx.Write(EGA, 0, 48);

			pcx.WriteByte(0);

			// One colour plane.
			pcx.WriteByte(1);

			// Bytes per scan line; the padded width divides exactly by 8, so 16 pixels give 2.
			int strideWidth = clampedWidth / 8;
			pcx.WriteByte((byte)strideWidth);
			pcx.WriteByte((byte)(strideWidth >> 8));

			//blank 60 bytes
			pcx.WriteByte(1);
			pcx.WriteByte(0);
			pcx.WriteByte(0);
			pcx.WriteByte(0);
			pcx.WriteByte(0);
			pcx.WriteByte(0);

			byte[] blanks = new byte[54];
			pcx.Write(blanks, 0, 54);

			int value;
			int count;
			for (int y = 0; y < clampedHeight; y++)
			{
				for (int x = 0; x < strideWidth; )
				{
					//PCX rows are encoded separately
					value = CreatePcxPixel(x, y, ref b);
					count = 1;

					//scan for redundancy along with 6 bits(63)
					for (x += 1; x < strideWidth; )
					{
						int test = CreatePcxPixel(x, y, ref b);
						if (value != test)
							break;
						count++;
						x++;

						// Runs stop at 63 because the count lives in the low six bits of the
						// marker byte; they also never cross into the next row.
						if (count == 63)
							break;
					}

					//check if have redundancy or more than two bits
					if (count > 1 || (value > 63))
					{
						//encode both
						int count0 = (count | 192);
						// A marker byte 0xC0|count precedes the value: four identical 0xFF bytes
						// become 0xC4 0xFF, and a single 0x80 becomes 0xC1 0x80, so a literal byte
						// never has its top two bits set.
						pcx.WriteByte((byte)count0);
						pcx.WriteByte((byte)value);
					}
					else
					{
						pcx.WriteByte((byte)value);  //one pcx pixel
					}
				}
			}
			pcx.Position = 0;
			data = pcx.ToArray();
		}

		return data;
	}

	public static bool[,] ToBoolMatrix(Bitmap image)
	{
		// ReadChannels is asked for the green channel; the loop below treats a 0 in the holder's
		// first matrix as a true pixel.
		BitmapData bitmapData = BitmapHelper.LockBitmap(image, ImageLockMode.ReadOnly);
		MatrixHolder effect = new MatrixHolder();
		BitmapHelper.ReadChannels(image, bitmapData, ref effect, ChannelMask.Green);
		BitmapHelper.UnlockBitmap(image, bitmapData);

		int width = image.Width, height = image.Height;

		//note: stride requires 8 bit for every pixel data
		int strideWidth = width;
		if (strideWidth % 8 != 0)
		{
			strideWidth += (8 - (strideWidth % 8));
		}

		//every row is saved 8 pixel aligned
		bool[,] Stride = new bool[strideWidth, height];

		//get the pixels
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				// Only a value of exactly 0 counts, so any green above 0 leaves the pixel false.
				if (effect.GetFirstMatrix()[x, y] == 0)
				{
					Stride[x, y] = true;
				}
			}
		}
		return Stride;
	}

	private static int CreatePcxPixel(int x, int y, ref bool[,] content)
	{
		int bit, value;
		// len is the last valid column index.
		int len = content.GetLength(0) - 1;
		value = 0;
		bool test = false;
		int x0 = x * 8;
		for (bit = 0; bit < 8; bit++)
		{
			// Columns past the matrix count as set bits; a true pixel clears its bit, which
			// selects palette entry 0.
			if ((x0 + bit) > len)
			{
				test = true;
			}
			else
			{
				test = !content[x0 + bit, y];
			}

			// Bits fill from the high end, so the pixel at x0 lands in bit 7; pixels false, false,
			// true followed by five false give 0xDF.
			value |= (test == true ? 1 : 0) << (7 - bit);
		}

		return value;
	}
}
