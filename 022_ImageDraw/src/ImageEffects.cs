internal sealed class ImageEffects
{
	/// <summary>
	/// Set the first time InitHueMatrices runs, so hueRotatePre and hueRotatePost are built only
	/// once. It is read and written only through PrepareHueMatrix, which ApplyHueRotation and
	/// ApplyColorAdjustments call while holding hueMatrixLock.
	/// </summary>
	private static bool hueMatricesReady;

	/// <summary>
	/// Holds no state; all other members are static and are called on the type.
	/// </summary>
	public ImageEffects()
	{
	}

	/// <summary>
	/// Working hue matrix. InitHueMatrices uses it as scratch while building the pre and post
	/// halves. PrepareHueMatrix then assigns it a fresh identity and composes into it, so a
	/// reference a caller took under the lock is not written again by later calls.
	/// </summary>
	private static float[][] hueMatrix = IdentityMatrix();

	/// <summary>
	/// Serialises the one-time setup and each PrepareHueMatrix run, so two callers never interleave
	/// writes into hueMatrix.
	/// </summary>
	private static readonly object hueMatrixLock = new object();

	/// <summary>
	/// First half of the luminance-preserving hue rotation, built by InitHueMatrices from two axis
	/// rotations and a shear on blue; until then it is the identity.
	/// </summary>
	private static float[][] hueRotatePre = IdentityMatrix();

	/// <summary>
	/// Second half of the hue rotation: the same steps as hueRotatePre with negated values, applied
	/// in reverse order.
	/// </summary>
	private static float[][] hueRotatePost = IdentityMatrix();

	/// <summary>
	/// Wraps the jagged 5x5 array in a ColorMatrix and redraws the bitmap onto itself through it.
	/// Colors are row vectors (R, G, B, A, 1) in the 0..1 range times the matrix, so rows 0-3
	/// weight the inputs into each output column and row 4 adds a constant to each. Errors from
	/// setting the matrix or drawing are swallowed, and the attributes are disposed after the try.
	/// </summary>
	public static void ApplyColorMatrix(System.Drawing.Bitmap bitmap, float[][] matrix)
	{
		System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrix);
		System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
		try
		{
			attributes.SetColorMatrix(colorMatrix);
			DrawWithAttributes(bitmap, attributes);
		}
		catch
		{
		}
		attributes.Dispose();
	}

	/// <summary>
	/// Creates a Graphics on the bitmap itself and draws the bitmap over its own full pixel
	/// rectangle with the attributes, so the color or gamma adjustment is written back into the
	/// same pixels. Drawing errors are swallowed and the Graphics is disposed after the try.
	/// </summary>
	public static void DrawWithAttributes(System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageAttributes attributes)
	{
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
		try
		{
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
			graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
		}
		catch
		{
		}
		graphics.Dispose();
	}

	/// <summary>
	/// Draws unscaled at the Graphics origin; see DrawOnGraphicsAt.
	/// </summary>
	public static void DrawOnGraphics(System.Drawing.Bitmap bitmap, System.Drawing.Graphics graphics)
	{
		DrawOnGraphicsAt(bitmap, graphics, System.Drawing.Point.Empty);
	}

	/// <summary>
	/// Draws the bitmap with its top-left at location. The destination rectangle is given in the
	/// bitmap's own pixel size, so the bitmap's DPI setting does not rescale it. A null bitmap
	/// draws nothing, and drawing errors are swallowed.
	/// </summary>
	public static void DrawOnGraphicsAt(System.Drawing.Bitmap bitmap, System.Drawing.Graphics graphics, System.Drawing.Point location)
	{
		try
		{
			if (bitmap != null)
			{
				var rect = new System.Drawing.Rectangle(location.X, location.Y, bitmap.Width, bitmap.Height);
				graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Complementary angle on a 360-degree circle, with no wrapping or range check: 90 gives 270, 0
	/// gives 360 and 400 gives -40.
	/// </summary>
	public static int InvertHueAngle(int angle)
	{
		return 360 - angle;
	}

	/// <summary>
	/// Shorthand for a 32bpp ARGB copy; see CopyToPixelFormat.
	/// </summary>
	public static System.Drawing.Bitmap CopyToArgb32(System.Drawing.Image image)
	{
		return CopyToPixelFormat(image, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
	}

	/// <summary>
	/// Redraws the image into a new bitmap of the requested format with the same pixel size and
	/// DPI, then copies its metadata items. Setting the resolution first and drawing from an
	/// explicit pixel rectangle keep the copy at 1:1 pixels. The format must be one that
	/// Graphics.FromImage can draw into, which excludes indexed formats. A null image returns null;
	/// otherwise the caller owns the result.
	/// </summary>
	public static System.Drawing.Bitmap CopyToPixelFormat(System.Drawing.Image image, System.Drawing.Imaging.PixelFormat format)
	{
		if (image != null)
		{
			var copy = new System.Drawing.Bitmap(image.Width, image.Height, format);
			copy.SetResolution(image.HorizontalResolution, image.VerticalResolution);
			using (var graphics = System.Drawing.Graphics.FromImage(copy))
			{
				graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel);
			}

			CopyPropertyItems(copy, GetPropertyItemsSafe(image));
			return copy;
		}

		return null;
	}

	/// <summary>
	/// Full-size clone in the bitmap's own pixel format, returned as a new Bitmap the caller must
	/// dispose; null passes through as null.
	/// </summary>
	public static System.Drawing.Bitmap CloneBitmap(System.Drawing.Bitmap bitmap)
	{
		if (bitmap != null)
		{
			return bitmap.Clone(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), bitmap.PixelFormat);
		}

		return bitmap;
	}

	/// <summary>
	/// Sums twice each value from index start to the end. This is the pen width for nested
	/// outlines: widths [2, 3, 1] give 12 from start 0, 8 from 1 and 2 from 2, so each pen is wider
	/// than the next and every earlier band shows around the later ones. A start at or past the end
	/// gives 0.
	/// </summary>
	public static int SumDoubledFrom(int[] values, int start)
	{
		int sum = 0;
		for (int i = start; i < values.Length; i++)
		{
			sum += values[i] * 2;
		}

		return sum;
	}

	/// <summary>
	/// Turns a comma-separated list of HTML color strings, as accepted by ColorTranslator.FromHtml,
	/// into exactly count colors. Empty entries are dropped and entries past count are ignored. An
	/// entry that fails to parse becomes white, and a short list is padded with white. Example:
	/// "red,,xyz" with count 3 splits to two entries and gives red, white, white. list must not be
	/// null.
	/// </summary>
	internal static System.Drawing.Color[] ParseColorList(string list, int count)
	{
		string[] parts;
		int i;
		var colors = new System.Drawing.Color[count];
		var text = list;
		char[] separators = new char[1] {
			','
		};
		parts = text.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
		// Only the first count entries are parsed; the rest of parts is ignored.
		int parsedCount = parts.Length > count ? count : parts.Length;
		if (parts.Length > 0)
		{
			for (i = 0; i < parsedCount; i++)
			{
				try
				{
					colors[i] = System.Drawing.ColorTranslator.FromHtml(parts[i]);
				}
				catch
				{
					colors[i] = System.Drawing.Color.White;
				}
			}
		}

		// Pads from parts.Length, which is past the parsed entries whenever the list is short.
		if (parts.Length < count)
		{
			for (int j = parts.Length; j < count; j++)
			{
				colors[j] = System.Drawing.Color.White;
			}
		}

		return colors;
	}

	/// <summary>
	/// Splits a comma-separated list into integers. Empty entries are dropped, and any entry
	/// int.Parse rejects is stored as 0: "4,,x,2" gives [4, 0, 2]. When no entries remain, as for
	/// "" or ",,", the result is null, not an empty array.
	/// </summary>
	internal static int[] ParseIntList(string list)
	{
		int[] values = null;
		var text = list;
		char[] separators = new char[1] {
			','
		};
		string[] parts = text.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length > 0)
		{
			values = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				try
				{
					values[i] = int.Parse(parts[i]);
				}
				catch
				{
					values[i] = 0;
				}
			}
		}

		return values;
	}

	/// <summary>
	/// Measures the text as a glyph outline laid out from location, widened by the widest outline
	/// pen, so the rectangle covers the strokes DrawStyledText draws. The em size comes from
	/// GetFontLineHeight, as in DrawStyledText, so the measured and drawn paths match. GetBounds
	/// with a pen grows the path bounds by about half the pen width on each side: widths "2,3" give
	/// a pen of 10, about 5 pixels more per side.
	/// </summary>
	public static System.Drawing.RectangleF MeasureOutlinedTextBounds(string text, System.Drawing.Font font, System.Drawing.PointF location, System.Drawing.StringFormat format, string outlineWidths)
	{
		var path = new System.Drawing.Drawing2D.GraphicsPath();
		try
		{
			path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), location, format);
			int[] widths = ParseIntList(outlineWidths);
			// The pen is the full summed pen width, the widest pen the outlined text is drawn
			// with, as in the InRect variant. Both use round joins so GetBounds includes the
			// rounded stroke.
			var pen = new System.Drawing.Pen(System.Drawing.Color.Black, SumDoubledFrom(widths, 0));
			try
			{
				pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
				return path.GetBounds(null, pen);
			}
			finally
			{
				((System.IDisposable)pen).Dispose();
			}
		}
		finally
		{
			((System.IDisposable)path).Dispose();
		}
	}

	/// <summary>
	/// Same measurement as MeasureOutlinedTextBounds, but the text is laid out inside layout, so
	/// wrapping and the format's alignment inside the rectangle affect the bounds.
	/// </summary>
	public static System.Drawing.RectangleF MeasureOutlinedTextBoundsInRect(string text, System.Drawing.Font font, System.Drawing.RectangleF layout, System.Drawing.StringFormat format, string outlineWidths)
	{
		var path = new System.Drawing.Drawing2D.GraphicsPath();
		try
		{
			path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), layout, format);
			int[] widths = ParseIntList(outlineWidths);
			var pen = new System.Drawing.Pen(System.Drawing.Color.Black, SumDoubledFrom(widths, 0));
			try
			{
				pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
				return path.GetBounds(null, pen);
			}
			finally
			{
				((System.IDisposable)pen).Dispose();
			}
		}
		finally
		{
			((System.IDisposable)path).Dispose();
		}
	}

	/// <summary>
	/// Bounds of the filled glyph path only, with no pen. X and Y give the offset of the ink from
	/// location, which DrawOutlinedText and DrawWordArtPath undo with a translation to put the ink
	/// at the origin. A string with no visible glyphs, such as a space, gives an empty rectangle;
	/// DrawCircularWordArt replaces that with a sample size.
	/// </summary>
	public static System.Drawing.RectangleF MeasureTextBounds(string text, System.Drawing.Font font, System.Drawing.PointF location, System.Drawing.StringFormat format)
	{
		var path = new System.Drawing.Drawing2D.GraphicsPath();
		try
		{
			path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), location, format);
			return path.GetBounds();
		}
		finally
		{
			((System.IDisposable)path).Dispose();
		}
	}

	/// <summary>
	/// Ink bounds for text laid out in a rectangle; alignment and wrapping inside layout set where
	/// the bounds fall.
	/// </summary>
	public static System.Drawing.RectangleF MeasureTextBoundsInRect(string text, System.Drawing.Font font, System.Drawing.RectangleF layout, System.Drawing.StringFormat format)
	{
		var path = new System.Drawing.Drawing2D.GraphicsPath();
		try
		{
			path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), layout, format);
			return path.GetBounds();
		}
		finally
		{
			((System.IDisposable)path).Dispose();
		}
	}

	/// <summary>
	/// Uses Graphics.MeasureString on a throwaway 1x1 bitmap whose DPI is set to resolution, so
	/// fonts in points or other physical units convert to pixels at that DPI instead of the
	/// screen's. layoutSize caps width and height for wrapping. The canvas and its Graphics are
	/// disposed before returning.
	/// </summary>
	public static System.Drawing.SizeF MeasureStringInSize(string text, System.Drawing.Font font, System.Drawing.SizeF layoutSize, System.Drawing.StringFormat format, int resolution)
	{
		var canvas = new System.Drawing.Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		try
		{
			canvas.SetResolution(resolution, resolution);
			using (var graphics = System.Drawing.Graphics.FromImage(canvas))
			{
				return graphics.MeasureString(text, font, layoutSize, format);
			}
		}
		finally
		{
			((System.IDisposable)canvas).Dispose();
		}
	}

	/// <summary>
	/// Same DPI-controlled measurement with no layout limit, so lines break only at explicit line
	/// breaks.
	/// </summary>
	public static System.Drawing.SizeF MeasureStringAtResolution(string text, System.Drawing.Font font, System.Drawing.StringFormat format, int resolution)
	{
		var canvas = new System.Drawing.Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		try
		{
			canvas.SetResolution(resolution, resolution);
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(canvas))
			{
				return graphics.MeasureString(text, font, System.Drawing.PointF.Empty, format);
			}
		}
		finally
		{
			((System.IDisposable)canvas).Dispose();
		}
	}

	/// <summary>
	/// Same DPI-controlled measurement with lines wrapped at width pixels; the returned height
	/// grows with the number of lines.
	/// </summary>
	public static System.Drawing.SizeF MeasureStringWrapped(string text, System.Drawing.Font font, int width, System.Drawing.StringFormat format, int resolution)
	{
		var canvas = new System.Drawing.Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		try
		{
			canvas.SetResolution(resolution, resolution);
			using (var graphics = System.Drawing.Graphics.FromImage(canvas))
			{
				return graphics.MeasureString(text, font, width, format);
			}
		}
		finally
		{
			((System.IDisposable)canvas).Dispose();
		}
	}

	/// <summary>
	/// Font cell height, ascent plus descent without line gap, converted to pixels at 96 DPI.
	/// Design units are scaled by size/emHeight. Example: a 12-point font with em 2048, ascent 1854
	/// and descent 434 gives 2288*12/2048 = 13.41 points, times 1.3333 = 17.88 pixels. Fonts in
	/// units other than Point, Inch or Millimeter use factor 1.
	/// </summary>
	internal static float GetFontLineHeight(System.Drawing.Font font)
	{
		float size = font.Size;
		int emHeight = font.FontFamily.GetEmHeight(font.Style);
		int ascent = font.FontFamily.GetCellAscent(font.Style);
		int descent = font.FontFamily.GetCellDescent(font.Style);
		float ascentSize = ascent * (size / emHeight);
		float descentSize = descent * (size / emHeight);
		float factor = GetUnitPixelFactor(font.Unit);
		return (ascentSize + descentSize) * factor;
	}

	/// <summary>
	/// Pixels per unit at 96 DPI: 96/72 = 1.3333 for points, 96 for inches and 96/25.4 = 3.7795 for
	/// millimetres. Every other unit, including Pixel, returns 1.
	/// </summary>
	internal static float GetUnitPixelFactor(System.Drawing.GraphicsUnit unit)
	{
		if (unit == System.Drawing.GraphicsUnit.Point)
		{
			return 1.3333334f;
		}

		if (unit == System.Drawing.GraphicsUnit.Inch)
		{
			return 96f;
		}

		if (unit == System.Drawing.GraphicsUnit.Millimeter)
		{
			return 3.7795277f;
		}

		return 1f;
	}

	/// <summary>
	/// Allocates a new 5x5 identity with fresh rows on every call, so a returned matrix shares no
	/// rows with any other.
	/// </summary>
	private static float[][] IdentityMatrix()
	{
		float[][] matrix = new float[5][];
		for (int i = 0; i < 5; i++)
		{
			matrix[i] = new float[5];
			matrix[i][i] = 1f;
		}

		return matrix;
	}

	/// <summary>
	/// Applies SepiaMatrix, whose three color columns are identical luminance weights summing to 1,
	/// so R, G and B all become the same weighted sum and the image turns gray with white kept
	/// white. Alpha is untouched. ApplyMonochrome, ApplyTintColor and ApplyFocalFade rely on this
	/// call for their gray base.
	/// </summary>
	public static void ApplyGrayscale(System.Drawing.Bitmap bitmap)
	{
		ApplyColorMatrix(bitmap, SepiaMatrix());
	}

	/// <summary>
	/// Applies GrayscaleMatrix, whose columns weight the inputs differently per output channel,
	/// giving a warm brown monochrome; see that method for the numbers.
	/// </summary>
	public static void ApplySepia(System.Drawing.Bitmap bitmap)
	{
		ApplyColorMatrix(bitmap, GrayscaleMatrix());
	}

	/// <summary>
	/// Runs two matrix passes through the same ImageAttributes. The first maps each color channel v
	/// to 0.99*v + 0.04 in 0..1 terms, and the second maps v to 1 - v. Together v becomes 0.96 -
	/// 0.99*v: black comes out about 245 and white clamps to 0, giving a slightly darkened negative
	/// with alpha kept. Any exception is swallowed.
	/// </summary>
	public static void ApplySolarize(System.Drawing.Bitmap bitmap)
	{
		try
		{
			var matrix = new System.Drawing.Imaging.ColorMatrix();
			matrix.Matrix00 = matrix.Matrix11 = matrix.Matrix22 = 0.99f;
			matrix.Matrix33 = matrix.Matrix44 = 1f;
			matrix.Matrix40 = matrix.Matrix41 = matrix.Matrix42 = 0.04f;
			var attributes = new System.Drawing.Imaging.ImageAttributes();
			attributes.SetColorMatrix(matrix);
			DrawWithAttributes(bitmap, attributes);

			matrix = new System.Drawing.Imaging.ColorMatrix();
			matrix.Matrix00 = matrix.Matrix11 = matrix.Matrix22 = -1.0f;
			matrix.Matrix33 = matrix.Matrix44 = 1.0f;
			matrix.Matrix40 = matrix.Matrix41 = matrix.Matrix42 = 1.0f;
			attributes.SetColorMatrix(matrix);
			DrawWithAttributes(bitmap, attributes);
			attributes.Dispose();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Converts to pure black and white. The image is first grayed with ApplyGrayscale, so only the
	/// red channel has to be read; then each pixel's R, G and B become 0 or 255 by one of three
	/// methods, with alpha kept. ReverseEffect swaps black and white after thresholding. A
	/// DitherMethod other than 0, 1 or 2 leaves the image grayed but not thresholded.
	/// </summary>
	public static void ApplyMonochrome(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.MonochromeSettings settings)
	{
		const int ditherNone = 0;
		const int ditherOrdered = 1;
		const int ditherFloydSteinberg = 2;

		int x, y;
		byte value;

		ChannelData channels;

		int height, right, current, bottomLeft, bottom, bottomRight, width, error;
		int ditherMethod = (int)settings.DitherMethod;
		bool reverse;

		System.Drawing.Imaging.BitmapData data;

		byte threshold;
		int thresholdPercent = settings.Threshold;
		reverse = settings.ReverseEffect;
		ApplyGrayscale(bitmap);
		data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels);
		width = bitmap.Width;
		height = bitmap.Height;
		// Percentage to 0..255 with Math.Round's to-even rule: 50 gives 127.5, which rounds to
		// 128, and 100 gives 255. Values outside 0..100 are not clamped before the byte cast.
		threshold = (byte)System.Math.Round(thresholdPercent * 2.55d, 0);
		x = 0;
		y = 0;
		value = 0;
		// Floyd-Steinberg error diffusion on the red channel. Each pixel becomes 0 or 255, and the
		// difference from its old value is pushed to unvisited neighbours: 7/16 to the right, 3/16
		// bottom-left, 5/16 below and 1/16 bottom-right. Green and blue only receive the final
		// value; the gray level is read from red, which ApplyGrayscale made equal to the other
		// two.
		if (ditherMethod == ditherFloydSteinberg)
		{
			error = 0;
			right = 0;
			bottomLeft = 0;
			bottom = 0;
			bottomRight = 0;
			for (y = 0; y < height; y++)
			{
				// The first pixel of each row is read from the array. Later pixels take their
				// value from right, which already holds the diffused error, so the next pixel is
				// not read again.
				current = channels.Red()[x, y];
				for (x = 0; x < width; x++)
				{
					// error is the signed quantization error: with threshold 128, a gray 100
					// becomes 0 with error +100 and a gray 200 becomes 255 with error -55. It is
					// taken before ReverseEffect, so reversing inverts the output but not the
					// diffusion.
					if (current < threshold)
					{
						value = 0;
						error = current;
					}
					else
					{
						value = 255;
						error = current - 255;
					}

					if (reverse)
					{
						value = (byte)(255 - value);
					}

					channels.Red()[x, y] = value;
					channels.Green()[x, y] = value;
					channels.Blue()[x, y] = value;
					// Each neighbour is loaded only when it lies inside the image. Otherwise the
					// variable keeps an earlier value, and the matching write below, guarded by
					// the same test, is skipped.
					if (x + 1 < width)
					{
						right = channels.Red()[x + 1, y];
					}

					if (x - 1 >= 0 && y + 1 < height)
					{
						bottomLeft = channels.Red()[x - 1, y + 1];
					}

					if (y + 1 < height)
					{
						bottom = channels.Red()[x, y + 1];
					}

					if (x + 1 < width && y + 1 < height)
					{
						bottomRight = channels.Red()[x + 1, y + 1];
					}

					// Each share is truncated toward zero: error 100 gives 43, 18, 31 and 6, which
					// sum to 98, so a little of each error is dropped.
					right += (int)(7.0d * error / 16.0d);
					bottomLeft += (int)(3.0d * error / 16.0d);
					bottom += (int)(5.0d * error / 16.0d);
					bottomRight += (int)(1.0d * error / 16.0d);

					// Clamps to 0..255 so the byte casts below cannot wrap; accumulated shares can
					// push a neighbour past either end.
					right = right < 0 ? 0 : right > 255 ? 255 : right;
					bottomLeft = bottomLeft < 0 ? 0 : bottomLeft > 255 ? 255 : bottomLeft;
					bottom = bottom < 0 ? 0 : bottom > 255 ? 255 : bottom;
					bottomRight = bottomRight < 0 ? 0 : bottomRight > 255 ? 255 : bottomRight;

					if (x + 1 < width)
					{
						channels.Red()[x + 1, y] = (byte)right;
					}

					if (x - 1 >= 0 && y + 1 < height)
					{
						channels.Red()[x - 1, y + 1] = (byte)bottomLeft;
					}

					if (y + 1 < height)
					{
						channels.Red()[x, y + 1] = (byte)bottom;
					}

					if (x + 1 < width && y + 1 < height)
					{
						channels.Red()[x + 1, y + 1] = (byte)bottomRight;
					}

					// The updated right neighbour becomes the next pixel's value, so its diffused
					// error is not lost.
					current = right;
				}

				// x must be 0 before the next row's first read, which happens before the inner
				// loop resets it.
				x = 0;
			}
		}
		else if (ditherMethod == ditherNone)
		{
			// Plain threshold: with threshold 128, gray 127 becomes black and 128 becomes white.
			for (y = 0; y < height; y++)
			{
				for (x = 0; x < width; x++)
				{
					current = channels.Red()[x, y];
					if (current < threshold)
					{
						value = 0;
					}
					else
					{
						value = 255;
					}

					if (reverse)
					{
						value = (byte)(255 - value);
					}

					channels.Red()[x, y] = value;
					channels.Green()[x, y] = value;
					channels.Blue()[x, y] = value;
				}
			}
		}
		else if (ditherMethod == ditherOrdered)
		{
			// 4x4 threshold table tiled over the image and indexed by (y % 4) * 4 + x % 4. A pixel
			// turns black when its gray value is at or below the entry. At (1, 0) the entry is
			// 128, so 128 turns black and 129 white; at (0, 0) the entry is 0, so only pure black
			// stays black. settings.Threshold is not used by this method.
			int[] orderedMatrix = new int[16]
			{
				0,
				128,
				32,
				160,
				192,
				64,
				224,
				96,
				48,
				176,
				16,
				144,
				240,
				112,
				208,
				80
			};

			for (y = 0; y < height; y++)
			{
				for (x = 0; x < width; x++)
				{
					current = channels.Red()[x, y];
					if (current <= orderedMatrix[(y % 4) * 4 + x % 4])
					{
						value = 0;
					}
					else
					{
						value = 255;
					}

					if (reverse)
					{
						value = (byte)(255 - value);
					}

					channels.Red()[x, y] = value;
					channels.Green()[x, y] = value;
					channels.Blue()[x, y] = value;
				}
			}
		}

		// The edits live in channels until WriteChannels passes them to the locked bitmap, which
		// is unlocked only after that.
		PixelHelper.WriteChannels(bitmap, data, ref channels);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Returns a new 32bpp ARGB bitmap with every alpha scaled by opacity/100, drawn onto a
	/// transparent canvas; colors are unchanged and the input is not modified. Exactly 100 returns
	/// a plain clone. OpacityMatrix treats values outside 0..100 as 100, but they still go through
	/// the draw. The caller owns the result.
	/// </summary>
	public static System.Drawing.Bitmap ApplyOpacity(System.Drawing.Bitmap bitmap, int opacity)
	{
		if (opacity == 100)
		{
			return CloneBitmap(bitmap);
		}

		var colorMatrix = new System.Drawing.Imaging.ColorMatrix(OpacityMatrix(opacity));
		var attributes = new System.Drawing.Imaging.ImageAttributes();
		// ColorAdjustType.Bitmap limits the matrix to bitmap drawing on these attributes, which is
		// all that is drawn here.
		attributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
		var result = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		var graphics = System.Drawing.Graphics.FromImage(result);
		graphics.Clear(System.Drawing.Color.Transparent);
		var rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
		graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
		attributes.Dispose();
		graphics.Dispose();
		return result;
	}

	/// <summary>
	/// Shifts R, G and B by 0.006*brightness on the 0..1 scale: 50 adds 0.3, about 77 of 255
	/// levels.
	/// </summary>
	public static void ApplyBrightness(System.Drawing.Bitmap bitmap, int brightness)
	{
		ApplyColorMatrix(bitmap, BrightnessMatrix(brightness));
	}

	/// <summary>
	/// Stretches colors around mid-gray; see ContrastMatrix for the curve.
	/// </summary>
	public static void ApplyContrast(System.Drawing.Bitmap bitmap, int contrast)
	{
		ApplyColorMatrix(bitmap, ContrastMatrix(contrast));
	}

	/// <summary>
	/// Mixes each channel with the pixel's luminance; see SaturationMatrix.
	/// </summary>
	public static void ApplySaturation(System.Drawing.Bitmap bitmap, int saturation)
	{
		ApplyColorMatrix(bitmap, SaturationMatrix(saturation));
	}

	/// <summary>
	/// Sets R, G and B of every pixel to color and keeps alpha, so the image becomes a flat
	/// silhouette of its own transparency. Any exception is swallowed.
	/// </summary>
	public static void FillWithColorSafely(System.Drawing.Bitmap bitmap, System.Drawing.Color color)
	{
		try
		{
			FillRgbChannels(bitmap, color);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Rows are inputs and columns are outputs. The three color columns are identical, so every
	/// output channel gets 0.3086 R + 0.6094 G + 0.082 B; the weights sum to 1, so white stays
	/// white. Alpha passes through.
	/// </summary>
	public static float[][] SepiaMatrix()
	{
		return new float[5][]
		{
			new float[5] { 0.3086f, 0.3086f, 0.3086f, 0f, 0f },
			new float[5] { 0.6094f, 0.6094f, 0.6094f, 0f, 0f },
			new float[5] { 0.082f, 0.082f, 0.082f, 0f, 0f },
			new float[5] { 0f, 0f, 0f, 1f, 0f },
			new float[5] { 0f, 0f, 0f, 0f, 1f }
		};
	}

	/// <summary>
	/// Each output column weights the inputs differently: output red is 0.393 R + 0.769 G + 0.189 B
	/// and output blue only 0.272 R + 0.534 G + 0.131 B. The column sums are 1.351, 1.203 and
	/// 0.937, so after clamping white becomes about (255, 255, 239), a brown-tinted monochrome.
	/// </summary>
	public static float[][] GrayscaleMatrix()
	{
		return new float[5][]
		{
			new float[5] { 0.393f, 0.349f, 0.272f, 0f, 0f },
			new float[5] { 0.769f, 0.686f, 0.534f, 0f, 0f },
			new float[5] { 0.189f, 0.168f, 0.131f, 0f, 0f },
			new float[5] { 0f, 0f, 0f, 1f, 0f },
			new float[5] { 0f, 0f, 0f, 0f, 1f }
		};
	}

	/// <summary>
	/// Values outside -100..100 reset to 0 instead of clamping to the limit, so 150 gives no
	/// change. Row 4 is the constant added to each output, at most 0.6 (about 153 levels).
	/// </summary>
	public static float[][] BrightnessMatrix(int brightness)
	{
		if (brightness > 100 || brightness < -100)
		{
			brightness = 0;
		}

		var offset = 0.006f * brightness;
		return new float[5][]
		{
			new float[5] { 1f, 0f, 0f, 0f, 0f },
			new float[5] { 0f, 1f, 0f, 0f, 0f },
			new float[5] { 0f, 0f, 1f, 0f, 0f },
			new float[5] { 0f, 0f, 0f, 1f, 0f },
			new float[5] { offset, offset, offset, 0f, 1f }
		};
	}

	/// <summary>
	/// Positive contrast grows quadratically: amount is (0.0195*c) squared, so 50 gives 0.95 and
	/// 100 gives 3.80. Negative contrast is linear, 0.009*c, so -100 gives -0.9. Values outside
	/// -100..100 become 0.
	/// </summary>
	public static float[][] ContrastMatrix(int contrast)
	{
		if (contrast > 100 || contrast < -100)
		{
			contrast = 0;
		}

		float amount;
		if (contrast > 0)
		{
			amount = 0.0195f * contrast;
			amount *= amount;
		}
		else
		{
			amount = 0.009f * contrast;
		}

		// Scale 1 + amount with an offset of -amount/2 keeps mid-gray 0.5 fixed. With amount 0.95,
		// 0.5 maps to 1.95*0.5 - 0.475 = 0.5 while 0.25 maps to 0.0125. At -0.9 the scale is 0.1,
		// so all values fall between 0.45 and 0.55.
		var scale = 1.0f + amount;
		var shift = amount / 2f;
		return new float[5][]
		{
			new float[5] { scale, 0f, 0f, 0f, 0f },
			new float[5] { 0f, scale, 0f, 0f, 0f },
			new float[5] { 0f, 0f, scale, 0f, 0f },
			new float[5] { 0f, 0f, 0f, 1f, 0f },
			new float[5] { -shift, -shift, -shift, 0f, 1f }
		};
	}

	/// <summary>
	/// Each output channel becomes amount times its own input plus (1 - amount) times the gray
	/// value 0.3086 R + 0.6094 G + 0.082 B. An amount of 1 is the identity, 0 gives gray and values
	/// above 1 push colors away from gray. Values outside -100..100 become 0.
	/// </summary>
	public static float[][] SaturationMatrix(int saturation)
	{
		if (saturation > 100 || saturation < -100)
		{
			saturation = 0;
		}

		float amount;
		// Positive steps are 0.015 each, so 100 gives 2.5. Negative steps are 0.0075 each, so -100
		// gives 0.25 and never reaches full gray.
		if (saturation > 0)
		{
			amount = 1.0f + 0.015f * saturation;
		}
		else
		{
			amount = 1.0f - 0.0075f * -saturation;
		}

		float red = (1.0f - amount) * 0.3086f;
		float green = (1.0f - amount) * 0.6094f;
		float blue = (1.0f - amount) * 0.082f;
		return new float[5][]
		{
			new float[5] { red + amount, red, red, 0f, 0f },
			new float[5] { green, green + amount, green, 0f, 0f },
			new float[5] { blue, blue, blue + amount, 0f, 0f },
			new float[5] { 0f, 0f, 0f, 1f, 0f },
			new float[5] { 0f, 0f, 0f, 0f, 1f }
		};
	}

	/// <summary>
	/// Scales only alpha: 40 multiplies each alpha by 0.4, so opaque 255 becomes 102. Values
	/// outside 0..100 become 100, which leaves alpha unchanged.
	/// </summary>
	public static float[][] OpacityMatrix(int opacity)
	{
		if (opacity > 100 || opacity < 0)
		{
			opacity = 100;
		}

		var alpha = 0.01f * opacity;
		return new float[5][]
		{
			new float[5] { 1f, 0f, 0f, 0f, 0f },
			new float[5] { 0f, 1f, 0f, 0f, 0f },
			new float[5] { 0f, 0f, 1f, 0f, 0f },
			new float[5] { 0f, 0f, 0f, alpha, 0f },
			new float[5] { 0f, 0f, 0f, 0f, 1f }
		};
	}

	/// <summary>
	/// Returns a new 32bpp bitmap just large enough for the image rotated by angle degrees about
	/// its center; positive angles turn clockwise on screen. The corners are centered on the
	/// origin, rotated, boxed, and shifted by the box minimum so all are non-negative. The corners
	/// are integer Points, so rotated positions round to whole pixels. A 100x50 image at 90 degrees
	/// gives a 50x100 result.
	/// </summary>
	public static System.Drawing.Bitmap RotateBitmap(System.Drawing.Bitmap bitmap, float angle, System.Drawing.Drawing2D.InterpolationMode interpolation)
	{
		System.Drawing.Point[] corners = new System.Drawing.Point[4]
		{
			new System.Drawing.Point(0, 0),
			new System.Drawing.Point(bitmap.Width, 0),
			new System.Drawing.Point(bitmap.Width, bitmap.Height),
			new System.Drawing.Point(0, bitmap.Height),
		};
		for (int i = 0; i < 4; i++)
		{
			corners[i].X -= bitmap.Width / 2;
			corners[i].Y -= bitmap.Height / 2;
		}

		var rotation = new System.Drawing.Drawing2D.Matrix();
		rotation.Rotate(angle);
		rotation.TransformPoints(corners);
		rotation.Dispose();
		int maxX = int.MinValue;
		int maxY = int.MinValue;
		int minX = int.MaxValue;
		int minY = int.MaxValue;
		for (int i = 0; i < 4; i++)
		{
			if (maxX < corners[i].X)
			{
				maxX = corners[i].X;
			}

			if (maxY < corners[i].Y)
			{
				maxY = corners[i].Y;
			}

			if (minX > corners[i].X)
			{
				minX = corners[i].X;
			}

			if (minY > corners[i].Y)
			{
				minY = corners[i].Y;
			}
		}

		for (int i = 0; i < 4; i++)
		{
			corners[i].X -= minX;
			corners[i].Y -= minY;
		}

		var result = new System.Drawing.Bitmap(maxX - minX, maxY - minY, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = interpolation;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		// The three points of the parallelogram overload are the new positions of the source's
		// top-left, top-right and bottom-left; areas outside the rotated image stay transparent.
		System.Drawing.Point[] destination = new System.Drawing.Point[3]
		{
			corners[0],
			corners[1],
			corners[3],
		};
		graphics.DrawImage(bitmap, destination);
		graphics.Dispose();
		return result;
	}

	/// <summary>
	/// Image.RotateFlip works in place and returns the same instance, not a copy; quarter turns
	/// swap Width and Height.
	/// </summary>
	public static System.Drawing.Bitmap ApplyRotateFlip(System.Drawing.Bitmap bitmap, System.Drawing.RotateFlipType rotateFlip)
	{
		bitmap.RotateFlip(rotateFlip);
		return bitmap;
	}

	/// <summary>
	/// Rotates hues by angle degrees while keeping luminance. The matrix is composed and its
	/// reference taken inside hueMatrixLock, then applied outside it. Because PrepareHueMatrix
	/// always assigns a new array, a later rebuild on another thread cannot change the matrix
	/// already taken.
	/// </summary>
	public static void ApplyHueRotation(System.Drawing.Bitmap bitmap, float angle)
	{
		float[][] values;
		lock (hueMatrixLock)
		{
			PrepareHueMatrix(angle);
			values = hueMatrix;
		}

		ApplyColorMatrix(bitmap, values);
	}

	/// <summary>
	/// Composes hueRotatePre, a rotation of angle degrees about the blue axis, and hueRotatePost
	/// into a new hueMatrix. Append multiplies on the right and colors are row vectors, so a color
	/// passes through pre, then the rotation, then post. Callers hold hueMatrixLock.
	/// </summary>
	private static void PrepareHueMatrix(float angle)
	{
		InitHueMatrices();
		hueMatrix = IdentityMatrix();
		MultiplyMatrix(ref hueMatrix, hueRotatePre, System.Drawing.Drawing2D.MatrixOrder.Append);
		RotateAxis(System.Drawing.Color.Blue, ref hueMatrix, angle, System.Drawing.Drawing2D.MatrixOrder.Append);
		MultiplyMatrix(ref hueMatrix, hueRotatePost, System.Drawing.Drawing2D.MatrixOrder.Append);
	}

	/// <summary>
	/// Builds both fixed halves of the hue rotation once. It starts from hueMatrix while that is
	/// still the identity from the field initializer, which holds because PrepareHueMatrix calls
	/// this before first reassigning it. Rotating 45 degrees about red and then -35 degrees about
	/// green brings the gray diagonal (1, 1, 1) close to the blue axis. A shear on blue then makes
	/// the transformed luminance weights map onto that axis, so the later rotation about blue
	/// changes hue without changing luminance.
	/// </summary>
	private static void InitHueMatrices()
	{
		if (!hueMatricesReady)
		{
			hueMatricesReady = true;
			const float greenRotation = 35f;
			RotateAxis(System.Drawing.Color.Red, ref hueMatrix, 45f, System.Drawing.Drawing2D.MatrixOrder.Prepend);
			RotateAxis(System.Drawing.Color.Green, ref hueMatrix, -greenRotation, System.Drawing.Drawing2D.MatrixOrder.Append);
			float[] luminance = new float[4]
			{
				0.3086f,
				0.6094f,
				0.082f,
				1f
			};

			// Pushes the luminance weights through the two rotations; their red/blue and
			// green/blue ratios become the shear amounts.
			TransformVector(ref hueMatrix, ref luminance);
			float shearRed = luminance[0] / luminance[2];
			float shearGreen = luminance[1] / luminance[2];
			ShearAxis(System.Drawing.Color.Blue, ref hueMatrix, shearRed, shearGreen, System.Drawing.Drawing2D.MatrixOrder.Append);
			// The finished pre matrix keeps this array; hueMatrix gets a new identity, so building
			// post cannot alter pre.
			hueRotatePre = hueMatrix;
			hueMatrix = IdentityMatrix();
			// Post undoes pre: the negated shear and then the two rotations with negated angles,
			// in the opposite order.
			ShearAxis(System.Drawing.Color.Blue, ref hueMatrix, -shearRed, -shearGreen, System.Drawing.Drawing2D.MatrixOrder.Prepend);
			RotateAxis(System.Drawing.Color.Green, ref hueMatrix, greenRotation, System.Drawing.Drawing2D.MatrixOrder.Append);
			RotateAxis(System.Drawing.Color.Red, ref hueMatrix, -45f, System.Drawing.Drawing2D.MatrixOrder.Append);
			hueRotatePost = hueMatrix;
		}
	}

	/// <summary>
	/// Builds a rotation in the plane of the two channels other than axis and combines it with
	/// matrix in the given order; angle is converted from degrees with pi/180. axis is compared by
	/// Color equality with the named Red, Green and Blue. For blue, output red = cos*R - sin*G and
	/// output green = sin*R + cos*G, with blue unchanged.
	/// </summary>
	private static void RotateAxis(System.Drawing.Color axis, ref float[][] matrix, float angle, System.Drawing.Drawing2D.MatrixOrder order)
	{
		angle *= 0.017453292f;
		var rotation = IdentityMatrix();
		int first = 0;
		int second = 0;
		if (axis == System.Drawing.Color.Red)
		{
			first = 2;
			second = 1;
		}

		if (axis == System.Drawing.Color.Green)
		{
			first = 0;
			second = 2;
		}

		if (axis == System.Drawing.Color.Blue)
		{
			first = 1;
			second = 0;
		}

		rotation[first][first] = rotation[second][second] = (float)System.Math.Cos(angle);
		float sine = (float)System.Math.Sin(angle);
		rotation[second][first] = sine;
		rotation[first][second] = -sine;
		MultiplyMatrix(ref matrix, rotation, order);
	}

	/// <summary>
	/// Adds shear1 times source1 and shear2 times source2 to the target channel's output. For blue
	/// that is output blue = B + shear1*R + shear2*G. The result is combined with matrix in the
	/// given order.
	/// </summary>
	private static void ShearAxis(System.Drawing.Color axis, ref float[][] matrix, float shear1, float shear2, System.Drawing.Drawing2D.MatrixOrder order)
	{
		var shear = IdentityMatrix();
		int target = 0;
		int source1 = 0;
		int source2 = 0;
		if (axis == System.Drawing.Color.Red)
		{
			target = 0;
			source1 = 1;
			source2 = 2;
		}

		if (axis == System.Drawing.Color.Green)
		{
			target = 1;
			source1 = 0;
			source2 = 2;
		}

		if (axis == System.Drawing.Color.Blue)
		{
			target = 2;
			source1 = 0;
			source2 = 1;
		}

		shear[source1][target] = shear1;
		shear[source2][target] = shear2;
		MultiplyMatrix(ref matrix, shear, order);
	}

	/// <summary>
	/// Replaces matrix in place with matrix*other for Append or other*matrix for Prepend; with
	/// row-vector colors, Append makes other act after matrix. Only columns 0..3 are computed and
	/// copied back, so column 4 of matrix keeps its values, which stay (0, 0, 0, 0, 1) for matrices
	/// built from IdentityMatrix. The product goes into a separate array first, so matrix and other
	/// may be the same array.
	/// </summary>
	private static void MultiplyMatrix(ref float[][] matrix, float[][] other, System.Drawing.Drawing2D.MatrixOrder order)
	{
		float[][] right, left;
		if (order == System.Drawing.Drawing2D.MatrixOrder.Append)
		{
			right = other;
			left = matrix;
		}
		else
		{
			right = matrix;
			left = other;
		}

		float[][] result = new float[5][];
		for (int i = 0; i < 5; i++)
		{
			result[i] = new float[4];
		}

		for (int row = 0; row < 5; row++)
		{
			for (int column = 0; column < 4; column++)
			{
				float sum = 0f;
				for (int k = 0; k < 5; k++)
				{
					sum += left[row][k] * right[k][column];
				}

				result[row][column] = sum;
			}
		}

		for (int row = 0; row < 5; row++)
		{
			for (int column = 0; column < 4; column++)
			{
				matrix[row][column] = result[row][column];
			}
		}
	}

	/// <summary>
	/// Treats vector as (r, g, b, a) with an implicit 1 for the offset row. Each output starts from
	/// row 4 and adds the four inputs times rows 0..3; the result overwrites vector, and column 4
	/// is ignored.
	/// </summary>
	private static void TransformVector(ref float[][] matrix, ref float[] vector)
	{
		float[] result = new float[4];
		for (int column = 0; column < 4; column++)
		{
			result[column] = matrix[4][column];
			for (int row = 0; row < 4; row++)
			{
				result[column] += vector[row] * matrix[row][column];
			}
		}

		for (int i = 0; i < 4; i++)
		{
			vector[i] = result[i];
		}
	}

	/// <summary>
	/// Maps the input onto an ImageAttributes gamma value. Positive inputs go below 1 (50 gives
	/// 0.575, 100 gives 0.15) and negative ones above 1 (-40 gives 2.0). Nothing is range-checked,
	/// so 120 gives -0.02.
	/// </summary>
	public static float GetGammaFactor(int gamma)
	{
		float factor;
		if (gamma > 0)
		{
			factor = 1.0f - 0.0085f * gamma;
		}
		else
		{
			factor = 1.0f + 0.025f * -gamma;
		}

		return factor;
	}

	/// <summary>
	/// Redraws the bitmap onto itself with the gamma from GetGammaFactor; errors are swallowed.
	/// </summary>
	public static void ApplyGamma(System.Drawing.Bitmap bitmap, int gamma)
	{
		var attributes = new System.Drawing.Imaging.ImageAttributes();
		try
		{
			attributes.SetGamma(GetGammaFactor(gamma));
			DrawWithAttributes(bitmap, attributes);
		}
		catch
		{
			attributes.Dispose();
		}
	}

	/// <summary>
	/// Scales to percentX and percentY of the current size through ResampleWithTiling: 200x100 at
	/// 50 and 150 gives 100x150. The same instance is returned only when both percents are 0 or
	/// less. A single non-positive percent, or one so small that the size truncates to 0, keeps
	/// that dimension unchanged.
	/// </summary>
	public static System.Drawing.Bitmap ResizeByPercent(System.Drawing.Bitmap bitmap, int percentX, int percentY, System.Drawing.Drawing2D.InterpolationMode interpolation)
	{
		if (percentX <= 0 && percentY <= 0)
		{
			return bitmap;
		}

		return ResampleWithTiling(bitmap, (int)(bitmap.Width * 0.01f * percentX), (int)(bitmap.Height * 0.01f * percentY), interpolation);
	}

	/// <summary>
	/// Draws the image scaled to width x height into a new 32bpp bitmap with high-quality settings
	/// and the given interpolation. Width or height of 0 or less keep the source dimension. The
	/// caller owns the result.
	/// </summary>
	public static System.Drawing.Bitmap ResampleWithTiling(System.Drawing.Image image, int width, int height, System.Drawing.Drawing2D.InterpolationMode interpolation)
	{
		if (width <= 0)
		{
			width = image.Width;
		}

		if (height <= 0)
		{
			height = image.Height;
		}

		var result = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		using (var graphics = System.Drawing.Graphics.FromImage(result))
		{
			var attributes = new System.Drawing.Imaging.ImageAttributes();
			try
			{
				// TileFlipXY makes the sampler read mirrored pixels beyond the source edges
				// instead of empty ones, so interpolation does not fade the outer rows and
				// columns.
				attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.InterpolationMode = interpolation;
				graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, result.Width, result.Height), 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
			}
			finally
			{
				((System.IDisposable)attributes).Dispose();
			}
		}

		return result;
	}

	/// <summary>
	/// Copies area of the bitmap into a new 32bpp bitmap of area's size. With centered, area's X
	/// and Y are replaced to center it: a 200x100 bitmap and a 50x40 area give X 75 and Y 30. area
	/// is a struct copy, so the caller's rectangle is unchanged. Drawing errors are caught and the
	/// blank result is still returned.
	/// </summary>
	public static System.Drawing.Bitmap CropImage(System.Drawing.Bitmap bitmap, System.Drawing.Rectangle area, bool centered)
	{
		var result = new System.Drawing.Bitmap(area.Width, area.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
		try
		{
			if (centered)
			{
				area.X = bitmap.Width / 2 - area.Width / 2;
				area.Y = bitmap.Height / 2 - area.Height / 2;
			}

			System.Drawing.Rectangle destination = new System.Drawing.Rectangle(0, 0, result.Width, result.Height);
			graphics.DrawImage(bitmap, destination, area, System.Drawing.GraphicsUnit.Pixel);
		}
		catch
		{
			graphics.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Non-centered crop of exactly area.
	/// </summary>
	public static System.Drawing.Bitmap CropToRectangle(System.Drawing.Bitmap bitmap, System.Drawing.Rectangle area)
	{
		return CropImage(bitmap, area, false);
	}

	/// <summary>
	/// Keeps only the part of the bitmap inside a closed cardinal curve through the parsed points
	/// and returns it trimmed to visible content. tension is a percentage: 50 gives 0.5, 0 gives
	/// straight segments. If the points cannot be parsed, a plain clone is returned. The bitmap
	/// itself is not changed, and the caller owns the result.
	/// </summary>
	public static System.Drawing.Bitmap ApplyClosedCurveMask(System.Drawing.Bitmap bitmap, string pathPoints, int tension, bool antiAlias)
	{
		float curveTension = tension / 100.0f;
		System.Drawing.Point[] points;
		try
		{
			points = GeometryHelper.ParsePoints(pathPoints);
		}
		catch
		{
			return CloneBitmap(bitmap);
		}

		var path = new System.Drawing.Drawing2D.GraphicsPath();
		try
		{
			path.AddClosedCurve(points, curveTension);
			var bounds = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
			var canvas = new System.Drawing.Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			try
			{
				var graphics = System.Drawing.Graphics.FromImage(canvas);
				try
				{
					graphics.Clear(System.Drawing.Color.Transparent);
					// Anti-aliased route: the whole image is drawn, then its alpha is replaced by
					// that of a smoothed black fill of the path. Pixels inside become opaque,
					// those outside transparent, and edge pixels partial.
					if (antiAlias)
					{
						graphics.DrawImage(bitmap, bounds, bounds, System.Drawing.GraphicsUnit.Pixel);
						var mask = new System.Drawing.Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
						try
						{
							var maskGraphics = System.Drawing.Graphics.FromImage(mask);
							try
							{
								maskGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
								maskGraphics.FillPath(System.Drawing.Brushes.Black, path);
							}
							finally
							{
								if (maskGraphics != null)
								{
									((System.IDisposable)maskGraphics).Dispose();
								}
							}

							ApplyBitmapMask(canvas, mask, Neodynamic.WebControls.ImageDraw.BitmapMaskLocation.Center, 0, 0);
						}
						finally
						{
							((System.IDisposable)mask).Dispose();
						}
					}
					else
					{
						// Hard-edged route: the clip makes the draw skip pixels outside the path,
						// leaving them transparent.
						graphics.SetClip(path);
						graphics.DrawImage(bitmap, bounds, bounds, System.Drawing.GraphicsUnit.Pixel);
						graphics.ResetClip();
					}
				}
				finally
				{
					if (graphics != null)
					{
						((System.IDisposable)graphics).Dispose();
					}
				}

				// CropToContent returns a separate bitmap, so the finally can still dispose
				// canvas.
				return CropToContent(canvas);
			}
			finally
			{
				((System.IDisposable)canvas).Dispose();
			}
		}
		finally
		{
			if (path != null)
			{
				((System.IDisposable)path).Dispose();
			}
		}
	}

	/// <summary>
	/// Stretches the whole bitmap to width x height with bicubic interpolation into a new 32bpp
	/// bitmap that keeps the source DPI. Aspect ratio is not preserved.
	/// </summary>
	public static System.Drawing.Bitmap ResizeBitmap(System.Drawing.Bitmap bitmap, int width, int height)
	{
		System.Drawing.Bitmap result;
		System.Drawing.Graphics graphics;
		int sourceWidth = bitmap.Width;
		int sourceHeight = bitmap.Height;
		int targetWidth = width;
		int targetHeight = height;
		result = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		result.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
		graphics = System.Drawing.Graphics.FromImage(result);
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, targetWidth, targetHeight), new System.Drawing.Rectangle(0, 0, sourceWidth, sourceHeight), System.Drawing.GraphicsUnit.Pixel);
		graphics.Dispose();
		return result;
	}

	/// <summary>
	/// Builds a blurred colored silhouette with AddBorder, then draws it and the original into a
	/// new bitmap, offset by distance pixels in direction angle. Angles are in degrees, 0 to the
	/// right and 90 downward because y grows down. Example: distance 10 at angle 45 gives offsets 7
	/// and 7, so the shadow is drawn at (7, 7) and the image at (shadowSize, shadowSize).
	/// </summary>
	public static System.Drawing.Bitmap ApplyOffsetShadow(System.Drawing.Bitmap bitmap, int distance, int shadowSize, System.Drawing.Color shadowColor, float opacity, double angle)
	{
		var shadow = AddBorder(bitmap, shadowSize, shadowColor, opacity);
		int shadowX, shadowY;
		System.Drawing.Graphics graphics;
		int imageX, imageY;
		// Degrees to radians.
		double radians = angle * 0.017453293005625408;
		double length = distance;
		shadowX = (int)(System.Math.Cos(radians) * length);
		shadowY = (int)(System.Math.Sin(radians) * length);
		imageX = shadowSize;
		imageY = shadowSize;
		// A negative offset moves the image instead of the shadow, so both stay at non-negative
		// positions.
		if (shadowX < 0)
		{
			imageX += System.Math.Abs(shadowX);
			shadowX = 0;
		}

		if (shadowY < 0)
		{
			imageY += System.Math.Abs(shadowY);
			shadowY = 0;
		}

		int extraWidth = distance;
		int extraHeight = distance;
		// The canvas grows by distance in both directions, except at angles 0, 180 and 360 (no
		// extra height) and 90 and 270 (no extra width).
		if (angle == 0d || angle == 180d || angle == 360d)
		{
			extraHeight = 0;
		}

		if (angle == 90d || angle == 270d)
		{
			extraWidth = 0;
		}

		var result = new System.Drawing.Bitmap(shadow.Width + extraWidth, shadow.Height + extraHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		graphics = System.Drawing.Graphics.FromImage(result);
		try
		{
			graphics.DrawImage(shadow, new System.Drawing.Rectangle(shadowX, shadowY, shadow.Width, shadow.Height), 0, 0, shadow.Width, shadow.Height, System.Drawing.GraphicsUnit.Pixel);
			// The shadow is disposed as soon as it is drawn; the image is drawn last, on top.
			shadow.Dispose();
			graphics.DrawImage(bitmap, new System.Drawing.Rectangle(imageX, imageY, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
		}
		finally
		{
			if (graphics != null)
			{
				((System.IDisposable)graphics).Dispose();
			}
		}

		return result;
	}

	/// <summary>
	/// Produces a shadow-like silhouette. The bitmap is drawn into a canvas grown by size on every
	/// side, its alpha is optionally scaled by opacity, and every pixel's color is set to color;
	/// with size above 0, a Gaussian blur of radius size spreads the alpha into the margin. The
	/// silhouette follows the bitmap's alpha, not its rectangle. The caller owns the result.
	/// </summary>
	public static System.Drawing.Bitmap AddBorder(System.Drawing.Bitmap bitmap, int size, System.Drawing.Color color, float opacity)
	{
		System.Drawing.Bitmap expanded, result;
		var width = bitmap.Width + size * 2;
		var height = bitmap.Height + size * 2;
		System.Drawing.Graphics graphics;
		var destination = new System.Drawing.Rectangle(size, size, width, height);
		expanded = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		graphics = System.Drawing.Graphics.FromImage(expanded);
		graphics.DrawImage(bitmap, destination, 0, 0, width, height, System.Drawing.GraphicsUnit.Pixel);
		graphics.Dispose();
		result = expanded;
		// opacity is a percentage; 100 or more skips scaling. ApplyOpacity returns a new bitmap,
		// so the expanded canvas is disposed here, and the int cast truncates 99.9 to 99.
		if (opacity < 100f)
		{
			result = ApplyOpacity(expanded, (int)opacity);
			expanded.Dispose();
		}

		if (size > 0)
		{
			ApplyGaussianBlurWithColor(result, size, size, color);
		}
		else
		{
			FillRgbChannels(result, color);
		}

		return result;
	}

	/// <summary>
	/// Draws the bitmap over its own blurred silhouette from AddBorder and trims transparent
	/// margins with CropToContent, giving the image with a soft colored halo. Size 0 or opacity 0
	/// returns a plain clone. The centering offset (border size - bitmap size)/2 equals size,
	/// because AddBorder grows by size on each side.
	/// </summary>
	public static System.Drawing.Bitmap AddBorderKeepingSize(System.Drawing.Bitmap bitmap, int size, System.Drawing.Color color, float opacity)
	{
		System.Drawing.Bitmap result;
		if (size == 0 || opacity == 0f)
		{
			result = bitmap.Clone(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), bitmap.PixelFormat);
		}
		else
		{
			using (System.Drawing.Bitmap border = AddBorder(bitmap, size, color, opacity))
			{
				using (System.Drawing.Bitmap canvas = border.Clone(new System.Drawing.Rectangle(0, 0, border.Width, border.Height), border.PixelFormat))
				{
					using (var graphics = System.Drawing.Graphics.FromImage(canvas))
					{
						graphics.DrawImage(bitmap, new System.Drawing.Rectangle((border.Width - bitmap.Width) / 2, (border.Height - bitmap.Height) / 2, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
					}

					result = CropToContent(canvas);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Converts widthPercent of the image width into the half-width ApplyFadingShadow expects: a
	/// 200-pixel image at 60 percent gives 60. The background stays transparent.
	/// </summary>
	public static System.Drawing.Bitmap ApplyShadowByPercent(System.Drawing.Bitmap bitmap, int angle, int distance, int widthPercent, System.Drawing.Color shadowColor, int blur, int opacity, int gap)
	{
		var halfWidth = (int)((float)bitmap.Width * widthPercent / 100f / 2f);
		return ApplyFadingShadow(bitmap, angle, distance, halfWidth, shadowColor, System.Drawing.Color.Transparent, blur, opacity, gap);
	}

	/// <summary>
	/// Casts a shadow of the image onto a plane at its base. The flipped image is warped into a
	/// quadrilateral whose base is the image's bottom edge and whose far edge is placed by angle
	/// and distance. AddBorder turns it into a blurred silhouette, a gradient mask fades it, and it
	/// is drawn with the original onto a canvas cleared to backColor. Angles 0, 180 and 360, a zero
	/// vertical offset (as with distance 0), or any exception return the input unchanged.
	/// </summary>
	public static System.Drawing.Bitmap ApplyFadingShadow(System.Drawing.Bitmap bitmap, int angle, int distance, int halfWidth, System.Drawing.Color shadowColor, System.Drawing.Color backColor, int blur, int opacity, int gap)
	{
		switch (angle)
		{
			case 0:
			case 180:
			case 360:
				return bitmap;
		}

		try
		{
			// cos gives the far edge's sideways shift and sin its distance from the base: downward
			// for angles between 0 and 180, upward between 180 and 360.
			double radians = angle / 180d * System.Math.PI;
			float offsetX = (float)(System.Math.Cos(radians) * distance);
			float offsetY = (float)(System.Math.Sin(radians) * distance);
			if (offsetY != 0)
			{
				var topLeft = new System.Drawing.PointF(0, 0);
				var topRight = new System.Drawing.PointF(bitmap.Width, 0);
				// bitmap.Width / 2 is integer division. A 200x100 image at angle 60 with distance
				// 80 gives offsets 40 and 69.3, so the far edge centers at (140, 69.3) and, with
				// halfWidth 60, runs from x 80 to 200.
				var apex = new System.Drawing.PointF(bitmap.Width / 2 + offsetX, System.Math.Abs(offsetY));
				var farRight = new System.Drawing.PointF(apex.X + halfWidth, apex.Y);
				var farLeft = new System.Drawing.PointF(apex.X - halfWidth, apex.Y);
				// For a negative sine the far corners move to -|offsetY|, so the quadrilateral
				// extends above the base line instead of below.
				if (offsetY < 0)
				{
					farRight.Y = farRight.Y + offsetY * 2;
					farLeft.Y = farLeft.Y + offsetY * 2;
				}

				System.Drawing.PointF[] quad = new System.Drawing.PointF[4]
				{
					topLeft,
					topRight,
					farRight,
					farLeft,
				};
				// The gradient runs downward when the shadow lies below and upward when above, so
				// it starts at the base.
				float gradientAngle = offsetY > 0 ? 90 : -90;

				var quadPath = new System.Drawing.Drawing2D.GraphicsPath();
				quadPath.AddPolygon(quad);
				System.Drawing.RectangleF quadBounds = quadPath.GetBounds();
				// The image sits above the base line, from -height to 0. The union with the
				// quadrilateral's bounds covers the whole drawing, and shifting by its negated
				// top-left makes every coordinate non-negative.
				var imageRect = new System.Drawing.Rectangle(0, -bitmap.Height, bitmap.Width, bitmap.Height);
				System.Drawing.Rectangle union = System.Drawing.Rectangle.Union(System.Drawing.Rectangle.Round(quadBounds), imageRect);
				int shiftX = -union.X;
				int verticalShift = -union.Y;
				imageRect.X += shiftX;
				imageRect.Y += verticalShift;
				for (int i = 0; i < 4; i++)
				{
					quad[i].X += shiftX;
					quad[i].Y += verticalShift;
				}

				System.Drawing.Bitmap flipped = CloneBitmap(bitmap);
				// Rotate180FlipX is a vertical flip, so the image's bottom row lands on the base
				// edge of the quadrilateral.
				flipped.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
				System.Drawing.Bitmap projected = ApplyPerspectiveQuad(flipped, quad[0], quad[1], quad[2], quad[3], true);
				flipped.Dispose();
				// AddBorder grows the silhouette by blur on each side, blurs it and scales its
				// alpha by opacity percent.
				System.Drawing.Bitmap shadow = AddBorder(projected, blur, shadowColor, opacity);
				projected.Dispose();

				var mask = new System.Drawing.Bitmap(shadow.Width, shadow.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				try
				{
					System.Drawing.Graphics maskGraphics = System.Drawing.Graphics.FromImage(mask);
					try
					{
						maskGraphics.Clear(System.Drawing.Color.Transparent);
						// verticalShift becomes the top of the quadrilateral in shifted
						// coordinates: the base edge when the far edge is lower, the far edge
						// otherwise. The shadow is drawn there.
						if (quad[3].Y > quad[0].Y)
						{
							verticalShift = (int)System.Math.Min(quad[0].Y, quad[1].Y);
						}
						else
						{
							verticalShift = (int)System.Math.Min(quad[2].Y, quad[3].Y);
						}

						var gradient = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, shadow.Width, shadow.Height), shadowColor, System.Drawing.Color.Transparent, gradientAngle);
						try
						{
							// Factors rise fastest at the start, so the mask's alpha is 80 percent
							// of shadowColor's alpha at the base, drops quickly, and reaches 0 at
							// the far end. A transparent shadowColor therefore yields no visible
							// shadow.
							var blend = new System.Drawing.Drawing2D.Blend(9);
							blend.Positions[0] = 0f;
							blend.Positions[1] = 0.125f;
							blend.Positions[2] = 0.25f;
							blend.Positions[3] = 0.375f;
							blend.Positions[4] = 0.5f;
							blend.Positions[5] = 0.625f;
							blend.Positions[6] = 0.75f;
							blend.Positions[7] = 0.875f;
							blend.Positions[8] = 1f;
							blend.Factors[0] = 0.2f;
							blend.Factors[1] = 0.45f;
							blend.Factors[2] = 0.65f;
							blend.Factors[3] = 0.78f;
							blend.Factors[4] = 0.88f;
							blend.Factors[5] = 0.95f;
							blend.Factors[6] = 0.98f;
							blend.Factors[7] = 0.99f;
							blend.Factors[8] = 1f;
							gradient.Blend = blend;
							maskGraphics.FillRectangle(gradient, new System.Drawing.Rectangle(0, 0, shadow.Width, shadow.Height));
						}
						finally
						{
							((System.IDisposable)gradient).Dispose();
						}
					}
					finally
					{
						if (maskGraphics != null)
						{
							((System.IDisposable)maskGraphics).Dispose();
						}
					}

					ApplyMaskMultiply(shadow, mask);
				}
				finally
				{
					((System.IDisposable)mask).Dispose();
				}

				// Width becomes the shadow's width when that is larger. Height adds gap, and the
				// shadow's height only for angles below 180, where the shadow hangs under the
				// image.
				int width = bitmap.Width;
				int height = bitmap.Height + gap;
				if (angle < 180)
				{
					height += shadow.Height;
				}

				if (shadow.Width > width)
				{
					width += shadow.Width - width;
				}

				var result = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
				graphics.Clear(backColor);
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				// AddBorder added blur pixels of margin to the shadow; for angles above 180 the
				// shadow is raised by 1.5 times blur.
				if (angle > 180)
				{
					verticalShift -= (int)(blur * 1.5);
				}

				verticalShift += gap;
				graphics.DrawImage(shadow, new System.Drawing.Point(0, verticalShift));
				shadow.Dispose();
				// The image moves right by blur, matching the shadow's added margin, and down by
				// blur only when the shadow is below.
				int imageOffsetX = blur;
				int imageOffsetY = 0;
				if (angle < 180)
				{
					imageOffsetY = blur;
				}

				graphics.DrawImage(bitmap, new System.Drawing.Rectangle(imageRect.X + imageOffsetX, imageRect.Y + imageOffsetY, imageRect.Width, imageRect.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
				graphics.Dispose();
				return result;
			}

			return bitmap;
		}
		catch
		{
			return bitmap;
		}
	}

	/// <summary>
	/// Same geometry as ApplyFadingShadow, but the warped, flipped copy keeps its own colors. It is
	/// faded by ApplyOpacity and a black-to-transparent gradient instead of being blurred into a
	/// silhouette, and it is drawn on a transparent canvas with no blur offsets, giving a
	/// reflection on a surface. The early returns are the same.
	/// </summary>
	public static System.Drawing.Bitmap ApplyProjectedReflection(System.Drawing.Bitmap bitmap, int angle, int distance, int widthPercent, int opacity, int gap)
	{
		switch (angle)
		{
			case 0:
			case 180:
			case 360:
				return bitmap;
		}

		try
		{
			int halfWidth = (int)((float)bitmap.Width * widthPercent / 100f / 2f);
			double radians = angle / 180d * System.Math.PI;
			float offsetX = (float)(System.Math.Cos(radians) * distance);
			float offsetY = (float)(System.Math.Sin(radians) * distance);
			if (offsetY != 0)
			{
				var topLeft = new System.Drawing.PointF(0, 0);
				var topRight = new System.Drawing.PointF(bitmap.Width, 0);
				var apex = new System.Drawing.PointF(bitmap.Width / 2 + offsetX, System.Math.Abs(offsetY));
				var farRight = new System.Drawing.PointF(apex.X + halfWidth, apex.Y);
				var farLeft = new System.Drawing.PointF(apex.X - halfWidth, apex.Y);
				if (offsetY < 0)
				{
					farRight.Y = farRight.Y + offsetY * 2;
					farLeft.Y = farLeft.Y + offsetY * 2;
				}

				System.Drawing.PointF[] quad = new System.Drawing.PointF[4]
				{
					topLeft,
					topRight,
					farRight,
					farLeft,
				};
				float gradientAngle = offsetY > 0 ? 90 : -90;

				var quadPath = new System.Drawing.Drawing2D.GraphicsPath();
				quadPath.AddPolygon(quad);
				System.Drawing.RectangleF quadBounds = quadPath.GetBounds();
				var imageRect = new System.Drawing.Rectangle(0, -bitmap.Height, bitmap.Width, bitmap.Height);
				System.Drawing.Rectangle union = System.Drawing.Rectangle.Union(System.Drawing.Rectangle.Round(quadBounds), imageRect);
				int shiftX = -union.X;
				int verticalShift = -union.Y;
				imageRect.X += shiftX;
				imageRect.Y += verticalShift;
				for (int i = 0; i < 4; i++)
				{
					quad[i].X += shiftX;
					quad[i].Y += verticalShift;
				}

				System.Drawing.Bitmap flipped = CloneBitmap(bitmap);
				flipped.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
				System.Drawing.Bitmap projected = ApplyPerspectiveQuad(flipped, quad[0], quad[1], quad[2], quad[3], true);
				flipped.Dispose();
				// opacity is a percentage of alpha; exactly 100 returns a clone of the warped
				// copy.
				System.Drawing.Bitmap reflection = ApplyOpacity(projected, opacity);
				projected.Dispose();

				var mask = new System.Drawing.Bitmap(reflection.Width, reflection.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				try
				{
					System.Drawing.Graphics maskGraphics = System.Drawing.Graphics.FromImage(mask);
					try
					{
						maskGraphics.Clear(System.Drawing.Color.Transparent);
						if (quad[3].Y > quad[0].Y)
						{
							verticalShift = (int)System.Math.Min(quad[0].Y, quad[1].Y);
						}
						else
						{
							verticalShift = (int)System.Math.Min(quad[2].Y, quad[3].Y);
						}

						// Black only supplies the mask's alpha; ApplyMaskMultiply reads nothing
						// else, so the reflection starts at 80 percent of its alpha at the base.
						var gradient = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, reflection.Width, reflection.Height), System.Drawing.Color.Black, System.Drawing.Color.Transparent, gradientAngle);
						try
						{
							var blend = new System.Drawing.Drawing2D.Blend(9);
							blend.Positions[0] = 0f;
							blend.Positions[1] = 0.125f;
							blend.Positions[2] = 0.25f;
							blend.Positions[3] = 0.375f;
							blend.Positions[4] = 0.5f;
							blend.Positions[5] = 0.625f;
							blend.Positions[6] = 0.75f;
							blend.Positions[7] = 0.875f;
							blend.Positions[8] = 1f;
							blend.Factors[0] = 0.2f;
							blend.Factors[1] = 0.45f;
							blend.Factors[2] = 0.65f;
							blend.Factors[3] = 0.78f;
							blend.Factors[4] = 0.88f;
							blend.Factors[5] = 0.95f;
							blend.Factors[6] = 0.98f;
							blend.Factors[7] = 0.99f;
							blend.Factors[8] = 1f;
							gradient.Blend = blend;
							maskGraphics.FillRectangle(gradient, new System.Drawing.Rectangle(0, 0, reflection.Width, reflection.Height));
						}
						finally
						{
							((System.IDisposable)gradient).Dispose();
						}
					}
					finally
					{
						if (maskGraphics != null)
						{
							((System.IDisposable)maskGraphics).Dispose();
						}
					}

					ApplyMaskMultiply(reflection, mask);
				}
				finally
				{
					((System.IDisposable)mask).Dispose();
				}

				int width = bitmap.Width;
				int height = bitmap.Height + gap;
				if (angle < 180)
				{
					height += reflection.Height;
				}

				if (reflection.Width > width)
				{
					width += reflection.Width - width;
				}

				var result = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
				graphics.Clear(System.Drawing.Color.Transparent);
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				verticalShift += gap;
				graphics.DrawImage(reflection, new System.Drawing.Point(0, verticalShift));
				reflection.Dispose();
				graphics.DrawImage(bitmap, new System.Drawing.Rectangle(imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
				graphics.Dispose();
				return result;
			}

			return bitmap;
		}
		catch
		{
			return bitmap;
		}
	}

	/// <summary>
	/// Adds a mirrored copy of the bottom percent of the image, fading to transparent, on a new
	/// bitmap cleared to backColor. location is the reflection's top-left: Y = height puts it
	/// directly under the image, and a larger Y leaves a gap. A 200x100 image with percent 30 at
	/// (0, 100) gives a 30-row reflection and a 200x130 result. percent 0, or a reflection ending
	/// within the image's height, returns the input.
	/// </summary>
	public static System.Drawing.Bitmap ApplyReflection(System.Drawing.Bitmap bitmap, System.Drawing.Point location, int opacity, int percent, System.Drawing.Color backColor)
	{
		if (percent == 0)
		{
			return bitmap;
		}

		System.Drawing.Bitmap reflection;
		float[][] matrix;
		System.Drawing.Graphics graphics;
		// Integer math truncates: 100 rows at 33 percent gives 33.
		int reflectionHeight = bitmap.Height * percent / 100;
		int totalHeight = location.Y + reflectionHeight;
		if (totalHeight <= bitmap.Height)
		{
			return bitmap;
		}

		reflection = new System.Drawing.Bitmap(bitmap.Width, reflectionHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Graphics reflectionGraphics = System.Drawing.Graphics.FromImage(reflection);
		// Source and destination are both a full image height, so the copy is 1:1: the bottom
		// strip lands in the reflection's rows, and the rest falls outside the shorter canvas.
		reflectionGraphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, bitmap.Height - reflectionHeight, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
		reflectionGraphics.Dispose();
		// The vertical flip puts the row nearest the image's bottom edge at the top of the
		// reflection.
		reflection.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
		// Offset 0 fades from nearly opaque at the top row toward transparent at the bottom.
		ApplyAlphaFade(reflection, 0);
		System.Drawing.Bitmap result = new System.Drawing.Bitmap(bitmap.Width, totalHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		graphics = System.Drawing.Graphics.FromImage(result);
		graphics.Clear(backColor);
		System.Drawing.Imaging.ImageAttributes attributes;
		// opacity scales the already faded alpha: 50 halves it.
		var alpha = opacity / 100.0f;
		matrix = new float[5][]
		{
			new float[5] { 1f, 0f, 0f, 0f, 0f },
			new float[5] { 0f, 1f, 0f, 0f, 0f },
			new float[5] { 0f, 0f, 1f, 0f, 0f },
			new float[5] { 0f, 0f, 0f, alpha, 0f },
			new float[5] { 0f, 0f, 0f, 0f, 1f }
		};
		var colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrix);
		attributes = new System.Drawing.Imaging.ImageAttributes();
		attributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
		graphics.DrawImage(reflection, new System.Drawing.Rectangle(location.X, location.Y, reflection.Width, reflection.Height), 0, 0, reflection.Width, reflection.Height, System.Drawing.GraphicsUnit.Pixel, attributes, null);
		// The original is drawn last, so a location that overlaps the image hides that part of the
		// reflection.
		graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
		graphics.Dispose();
		reflection.Dispose();
		return result;
	}

	/// <summary>
	/// Reflection directly under the image.
	/// </summary>
	public static System.Drawing.Bitmap ApplyReflectionAtBottom(System.Drawing.Bitmap bitmap, int opacity, int percent, System.Drawing.Color backColor)
	{
		return ApplyReflection(bitmap, new System.Drawing.Point(0, bitmap.Height), opacity, percent, backColor);
	}

	/// <summary>
	/// Reflection under the image after gap rows of backColor.
	/// </summary>
	public static System.Drawing.Bitmap ApplyReflectionWithGap(System.Drawing.Bitmap bitmap, int gap, int opacity, int percent, System.Drawing.Color backColor)
	{
		return ApplyReflection(bitmap, new System.Drawing.Point(0, bitmap.Height + gap), opacity, percent, backColor);
	}

	/// <summary>
	/// Fades alpha from top to bottom. fade grows by 256/height per row from offset*2.56: a 100-row
	/// image with offset 0 has fade 2.56*y, so opaque row 50 gets 255 - 128 = 127. Opaque pixels
	/// take 255 - fade, partly transparent ones their own alpha minus fade floored at 0, and
	/// transparent ones are skipped. fade caps at 255, so a positive offset drives the lower rows
	/// to alpha 0.
	/// </summary>
	public static void ApplyAlphaFade(System.Drawing.Bitmap bitmap, int offset)
	{
		float fade;
		int y, x;
		byte alpha;

		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		byte newAlpha;

		ChannelData channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		int height;
		int width = bitmap.Width;
		height = bitmap.Height;
		newAlpha = 0;
		alpha = 0;
		float step = 100f / height * 2.56f;
		float start = offset * 2.56f;
		fade = 0f;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				alpha = channels.Alpha()[x, y];
				if (alpha != 0)
				{
					fade = step * y + start;
					if (fade > 255f)
					{
						fade = 255f;
					}

					newAlpha = (byte)(255f - fade);
					if (alpha < 255f)
					{
						fade = alpha - fade;
						fade = fade < 0f ? 0f : fade;
						newAlpha = (byte)fade;
					}

					channels.Alpha()[x, y] = newAlpha;
				}
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Positions mask on a transparent canvas the size of bitmap, at (x, y) for Custom or centered
	/// for any other location. It then copies that canvas's alpha into bitmap with CopyPixelData,
	/// keeping bitmap's colors. Alpha is replaced, not multiplied: pixels outside the placed mask
	/// become transparent and those under opaque mask pixels become opaque. A null mask does
	/// nothing, and errors are swallowed.
	/// </summary>
	public static void ApplyBitmapMask(System.Drawing.Bitmap bitmap, System.Drawing.Bitmap mask, Neodynamic.WebControls.ImageDraw.BitmapMaskLocation location, int x, int y)
	{
		if (mask != null)
		{
			try
			{
				int width = bitmap.Width;
				int height = bitmap.Height;
				var placedMask = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				try
				{
					using (var graphics = System.Drawing.Graphics.FromImage(placedMask))
					{
						graphics.Clear(System.Drawing.Color.Transparent);
						System.Drawing.Rectangle source = new System.Drawing.Rectangle(0, 0, mask.Width, mask.Height);
						System.Drawing.Rectangle destination = new System.Drawing.Rectangle(0, 0, mask.Width, mask.Height);
						if (location == Neodynamic.WebControls.ImageDraw.BitmapMaskLocation.Custom)
						{
							destination.X = x;
							destination.Y = y;
						}
						else
						{
							destination.X = (width - destination.Width) / 2;
							destination.Y = (height - destination.Height) / 2;
						}

						graphics.DrawImage(mask, destination, source, System.Drawing.GraphicsUnit.Pixel);
					}

					CopyPixelData(bitmap, placedMask);
				}
				finally
				{
					((System.IDisposable)placedMask).Dispose();
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Multiplies each non-transparent pixel's alpha by the mask's alpha at the same position.
	/// 0.39215687 is 100/255, so the value is maskAlpha*100/255*alpha/100 = maskAlpha*alpha/255:
	/// alpha 200 under mask 128 gives 100. Pixels already at 0 are skipped. The loops cover the
	/// mask's width and height, and every caller in this class passes a mask the same size as the
	/// bitmap.
	/// </summary>
	public static void ApplyMaskMultiply(System.Drawing.Bitmap bitmap, System.Drawing.Bitmap mask)
	{
		int x, y;
		float value;

		byte alpha;

		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		ChannelData channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		System.Drawing.Imaging.BitmapData maskData = PixelHelper.LockBitmap(mask, System.Drawing.Imaging.ImageLockMode.ReadOnly);
		ChannelData maskChannels = new ChannelData();
		PixelHelper.ReadChannels(mask, maskData, ref maskChannels, ChannelSet.AlphaOnly);
		// The mask is unlocked once its alpha is copied, before the loop.
		PixelHelper.UnlockBitmap(mask, maskData);
		int width = mask.Width;
		int height = mask.Height;
		var scale = 0.39215687f;
		value = 0f;
		alpha = 0;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				if (channels.Alpha()[x, y] != 0)
				{
					value = maskChannels.Alpha()[x, y] * scale;
					value = value * channels.Alpha()[x, y] / 100f;
					if (value > 255f)
					{
						alpha = 255;
					}
					else
					{
						alpha = (byte)value;
					}

					if (alpha == 0)
					{
						// Writes a string from ResourceStrings to the console when a pixel ends at
						// alpha 0; the image is not affected.
						System.Console.WriteLine(ResourceStrings.GetString(-684606148));
					}

					channels.Alpha()[x, y] = alpha;
				}
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Overwrites bitmap's alpha with source's alpha over source's width and height, leaving
	/// bitmap's color channels alone.
	/// </summary>
	public static void CopyPixelData(System.Drawing.Bitmap bitmap, System.Drawing.Bitmap source)
	{
		int x, y;

		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		System.Drawing.Imaging.BitmapData sourceData;

		ChannelData channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		sourceData = PixelHelper.LockBitmap(source, System.Drawing.Imaging.ImageLockMode.ReadOnly);
		ChannelData sourceChannels = new ChannelData();
		PixelHelper.ReadChannels(source, sourceData, ref sourceChannels, ChannelSet.AlphaOnly);
		PixelHelper.UnlockBitmap(source, sourceData);
		int width = source.Width;
		int height = source.Height;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				channels.Alpha()[x, y] = sourceChannels.Alpha()[x, y];
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Runs RedEyeFilter.CorrectRed on the red channel of each pixel in each area; green, blue and
	/// alpha are passed in but left unchanged. A null or empty areas array does nothing.
	/// </summary>
	public static void RemoveRedEye(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.RedEyeArea[] areas, int threshold)
	{
		if (areas != null && areas.Length > 0)
		{
			int x, y;
			ChannelData channels;
			int i;

			System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);

			channels = new ChannelData();
			PixelHelper.ReadChannels(bitmap, data, ref channels);
			// If any area has a positive Threshold, every area uses its own, even an area whose
			// Threshold is 0; otherwise all areas use the threshold argument.
			bool useAreaThresholds = false;
			for (i = 0; i < areas.Length; i++)
			{
				if (areas[i].Threshold > 0)
				{
					useAreaThresholds = true;
					break;
				}
			}

			int areaThreshold = 0;
			for (i = 0; i < areas.Length; i++)
			{
				Neodynamic.WebControls.ImageDraw.RedEyeArea area = areas[i];
				// An area must lie fully inside the image; it may end at the last row or column.
				if (area.X >= 0 && area.Y >= 0 && (area.X + area.Width <= bitmap.Width) && (area.Y + area.Height <= bitmap.Height))
				{
					for (x = area.X; x < area.X + area.Width; x++)
					{
						for (y = area.Y; y < area.Y + area.Height; y++)
						{
							areaThreshold = (useAreaThresholds ? area.Threshold : threshold);
							channels.Red()[x, y] = RedEyeFilter.CorrectRed(areaThreshold, channels.Alpha()[x, y], channels.Red()[x, y], channels.Green()[x, y], channels.Blue()[x, y]);
						}
					}
				}
			}

			PixelHelper.WriteChannels(bitmap, data, ref channels);
			PixelHelper.UnlockBitmap(bitmap, data);
		}
	}

	/// <summary>
	/// Cuts the bitmap to a shape with soft edges. A black shape is drawn on a transparent mask the
	/// size of the image, blurred by featherSize, and multiplied into the bitmap's alpha. Fit makes
	/// the shape box the whole image; otherwise width and height are used, centered when sizing is
	/// Auto. roundness is a percentage that sets the curve tension for rounded star, polygon and
	/// path shapes.
	/// </summary>
	public static void ApplyFeatherShape(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.FeatherShape shape, Neodynamic.WebControls.ImageDraw.FeatherSizing sizing, int featherSize, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage)
	{
		System.Drawing.Graphics graphics;
		int margin;
		int imageWidth = bitmap.Width;
		int imageHeight = bitmap.Height;
		int shapeWidth = width;
		int shapeHeight = height;
		if (sizing == Neodynamic.WebControls.ImageDraw.FeatherSizing.Fit)
		{
			shapeWidth = imageWidth;
			shapeHeight = imageHeight;
		}

		int left, top, rectWidth, rectHeight;

		float tension;

		System.Drawing.Bitmap mask;
		ShapePoints shapePoints;

		float startAngle;

		// Half the shorter side of the shape box; stars take innerRadiusPercentage of it for their
		// inner points.
		int radius = System.Math.Min(shapeWidth, shapeHeight) / 2;
		int centerX = imageWidth / 2;
		int centerY = imageHeight / 2;
		tension = 0f;
		if (shape == Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedStar || shape == Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedPolygon || shape == Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedPath)
		{
			tension = (float)roundness / 100f;
		}

		mask = new System.Drawing.Bitmap(imageWidth, imageHeight);
		try
		{
			graphics = System.Drawing.Graphics.FromImage(mask);
			try
			{
				graphics.Clear(System.Drawing.Color.Transparent);
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				float scaleX, scaleY;
				System.Drawing.Drawing2D.GraphicsPath path;
				int innerRadius;
				float cornerRadius;
				System.Drawing.Rectangle rect;

				switch (shape)
				{
					case Neodynamic.WebControls.ImageDraw.FeatherShape.Polygon:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.Star:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedPolygon:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedStar:
						innerRadius = (int)(radius * (double)innerRadiusPercentage / 100);
						startAngle = 90f;
						if (shape == Neodynamic.WebControls.ImageDraw.FeatherShape.Polygon || shape == Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedPolygon)
						{
							// Even side counts above 5 turn by half a side's angle, 180/sides (30
							// degrees for 6 sides); 4 sides use 89.9 instead of 90.
							if (polygonSides > 5 && polygonSides % 2 == 0)
							{
								startAngle = 90f + (180f / polygonSides);
							}
							else if (polygonSides == 4)
							{
								startAngle = 89.9f;
							}

							shapePoints = new PolygonPoints(new System.Drawing.Point(centerX, centerY), radius, polygonSides, startAngle);
						}
						else
						{
							shapePoints = new StarPoints(new System.Drawing.Point(centerX, centerY), radius, innerRadius, starPoints, startAngle);
						}

						shapePoints.SetTension(tension);
						System.Drawing.RectangleF bounds = shapePoints.GetBounds();

						// A non-zero feather adds 3 pixels to the margin. The points are scaled so
						// their bounds fit the box less margin and 1: a 200x200 box with
						// featherSize 10 gives 200 - 13 - 1 = 186 pixels across.
						margin = featherSize;
						if (margin > 0)
						{
							margin += 3;
						}

						scaleX = (shapeWidth - margin - 1) / bounds.Width;
						scaleY = (shapeHeight - margin - 1) / bounds.Height;
						graphics.ScaleTransform(scaleX, scaleY);
						// ScaleTransform comes first, so later translations are in unscaled shape
						// units; pixel distances are divided by the scale. Auto centers the shape
						// in the image, and other sizings move its top-left to half the feather
						// size.
						if (sizing == Neodynamic.WebControls.ImageDraw.FeatherSizing.Auto)
						{
							graphics.TranslateTransform((imageWidth - shapeWidth + margin) / 2 / scaleX - bounds.X, (imageHeight - shapeHeight + margin) / 2 / scaleY - bounds.Y);
						}
						else
						{
							graphics.TranslateTransform(-bounds.X + featherSize / 2f, -bounds.Y + featherSize / 2f);
						}

						graphics.FillClosedCurve(System.Drawing.Brushes.Black, shapePoints.GetPoints(), System.Drawing.Drawing2D.FillMode.Alternate, tension);
						break;
					case Neodynamic.WebControls.ImageDraw.FeatherShape.Rectangle:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.Oval:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.VerticalSides:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.HorizontalSides:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedRectangle:
						// Rectangle-like shapes are inset by featherSize on every side, so the
						// blurred edge fades inside the box.
						left = featherSize;
						top = featherSize;
						rectWidth = shapeWidth - featherSize * 2;
						rectHeight = shapeHeight - featherSize * 2;
						if (sizing == Neodynamic.WebControls.ImageDraw.FeatherSizing.Auto)
						{
							left += centerX - shapeWidth / 2;
							top += centerY - shapeHeight / 2;
						}

						// HorizontalSides spans the full image width and insets only top and
						// bottom; VerticalSides insets only left and right. Both ignore the shape
						// size and the Auto offset.
						if (shape == Neodynamic.WebControls.ImageDraw.FeatherShape.HorizontalSides)
						{
							left = 0;
							top = featherSize;
							rectWidth = imageWidth;
							rectHeight = imageHeight - featherSize * 2;
						}

						if (shape == Neodynamic.WebControls.ImageDraw.FeatherShape.VerticalSides)
						{
							left = featherSize;
							top = 0;
							rectHeight = imageHeight;
							rectWidth = imageWidth - featherSize * 2;
						}

						if (shape == Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedRectangle)
						{
							// roundness is a percentage of the shorter side: 20 on a 150x100
							// rectangle gives a radius of 20.
							cornerRadius = (float)System.Math.Min(rectWidth, rectHeight) * (float)roundness / 100f;
							var rounded = new Neodynamic.WebControls.ImageDraw.RoundedRectangle(left, top, rectWidth, rectHeight, cornerRadius);
							path = rounded.GetPath();
							graphics.FillPath(System.Drawing.Brushes.Black, path);
							path.Dispose();
						}
						else
						{
							rect = new System.Drawing.Rectangle(left, top, rectWidth, rectHeight);
							if (shape == Neodynamic.WebControls.ImageDraw.FeatherShape.Oval)
							{
								graphics.FillEllipse(System.Drawing.Brushes.Black, rect);
							}
							else
							{
								graphics.FillRectangle(System.Drawing.Brushes.Black, rect);
							}
						}

						break;
					case Neodynamic.WebControls.ImageDraw.FeatherShape.Path:
					case Neodynamic.WebControls.ImageDraw.FeatherShape.RoundedPath:
						try
						{
							// Path points are used as given, with no sizing or centering.
							// Unparsable points are swallowed, leaving the mask empty, so the
							// ApplyMaskMultiply below makes the whole bitmap transparent.
							graphics.FillClosedCurve(System.Drawing.Brushes.Black, GeometryHelper.ParsePoints(pathPoints), System.Drawing.Drawing2D.FillMode.Alternate, tension);
						}
						catch
						{
						}

						break;
				}

				// The blur spreads the hard mask edge over about featherSize pixels, which gives
				// the soft border.
				if (featherSize > 0)
				{
					ApplyGaussianBlur(mask, featherSize, featherSize);
				}

				ApplyMaskMultiply(bitmap, mask);
			}
			finally
			{
				if (graphics != null)
				{
					((System.IDisposable)graphics).Dispose();
				}
			}
		}
		finally
		{
			((System.IDisposable)mask).Dispose();
		}
	}

	/// <summary>
	/// Multiplies the bitmap's alpha by a mask from CreateFadeMask, so the alpha pattern of fill,
	/// for example a gradient to transparent, becomes the fade.
	/// </summary>
	public static void ApplyFadeShape(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.FadeShape shape, Neodynamic.WebControls.ImageDraw.FadeSizing sizing, Neodynamic.WebControls.ImageDraw.FadeLocation location, int x, int y, Neodynamic.WebControls.ImageDraw.Fill fill, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage)
	{
		using (System.Drawing.Bitmap mask = CreateFadeMask(bitmap, shape, sizing, location, x, y, fill, width, height, pathPoints, starPoints, polygonSides, roundness, innerRadiusPercentage))
		{
			ApplyMaskMultiply(bitmap, mask);
		}
	}

	/// <summary>
	/// Returns a new mask the size of the bitmap, with a shape painted by fill on a transparent
	/// background; only its alpha matters to ApplyMaskMultiply. Fit uses the image size, otherwise
	/// width and height. With Auto, the shape is centered for the Center location or placed at (x,
	/// y) otherwise; any other sizing draws it at the origin. Star, polygon, rectangle and oval
	/// shapes are rendered by shape elements with no stroke, and paths are filled directly. The
	/// caller disposes the mask.
	/// </summary>
	public static System.Drawing.Bitmap CreateFadeMask(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.FadeShape shape, Neodynamic.WebControls.ImageDraw.FadeSizing sizing, Neodynamic.WebControls.ImageDraw.FadeLocation location, int x, int y, Neodynamic.WebControls.ImageDraw.Fill fill, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage)
	{
		int offsetX, offsetY;

		System.Drawing.Graphics graphics;

		int shapeWidth, shapeHeight;
		int imageWidth = bitmap.Width;
		int imageHeight = bitmap.Height;
		shapeWidth = width;
		shapeHeight = height;
		if (sizing == Neodynamic.WebControls.ImageDraw.FadeSizing.Fit)
		{
			shapeWidth = imageWidth;
			shapeHeight = imageHeight;
		}

		int centerX = 0;
		int centerY = 0;
		if (location == Neodynamic.WebControls.ImageDraw.FadeLocation.Center)
		{
			centerX = imageWidth / 2;
			centerY = imageHeight / 2;
		}

		System.Drawing.Bitmap mask;

		System.Drawing.Bitmap polygonBitmap, starBitmap, rectangleBitmap, ovalBitmap;

		float tension;

		System.Drawing.Brush brush;

		mask = new System.Drawing.Bitmap(imageWidth, imageHeight);
		graphics = System.Drawing.Graphics.FromImage(mask);
		try
		{
			offsetX = 0;
			offsetY = 0;
			graphics.Clear(System.Drawing.Color.Transparent);
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			int rectWidth, rectHeight;

			switch (shape)
			{
				case Neodynamic.WebControls.ImageDraw.FadeShape.Polygon:
				case Neodynamic.WebControls.ImageDraw.FadeShape.Star:
				case Neodynamic.WebControls.ImageDraw.FadeShape.RoundedPolygon:
				case Neodynamic.WebControls.ImageDraw.FadeShape.RoundedStar:
					offsetX = 0;
					offsetY = 0;
					if (sizing == Neodynamic.WebControls.ImageDraw.FadeSizing.Auto)
					{
						if (location == Neodynamic.WebControls.ImageDraw.FadeLocation.Center)
						{
							offsetX += centerX - shapeWidth / 2;
							offsetY += centerY - shapeHeight / 2;
						}
						else
						{
							offsetX = x;
							offsetY = y;
						}
					}

					if (shape == Neodynamic.WebControls.ImageDraw.FadeShape.Polygon || shape == Neodynamic.WebControls.ImageDraw.FadeShape.RoundedPolygon)
					{
						// The polygon element is sized to the shape box, so its rendered bitmap is
						// placed by offset alone.
						var polygon = new Neodynamic.WebControls.ImageDraw.PolygonShapeElement(polygonSides);
						polygon.Width = shapeWidth;
						polygon.Height = shapeHeight;
						polygon.StrokeWidth = 0;
						polygon.Fill.AssignFromString(fill.ToString());
						if (shape == Neodynamic.WebControls.ImageDraw.FadeShape.RoundedPolygon)
						{
							polygon.Roundness = roundness;
						}

						polygonBitmap = polygon.RenderOutput(new Neodynamic.WebControls.ImageDraw.Fill(System.Drawing.Color.Transparent), false);
						try
						{
							DrawOnGraphicsAt(polygonBitmap, graphics, new System.Drawing.Point(offsetX, offsetY));
						}
						finally
						{
							if (polygonBitmap != null)
							{
								((System.IDisposable)polygonBitmap).Dispose();
							}
						}
					}
					else
					{
						var star = new Neodynamic.WebControls.ImageDraw.StarShapeElement(starPoints);
						star.Width = shapeWidth;
						star.Height = shapeHeight;
						star.StrokeWidth = 0;
						star.Fill.AssignFromString(fill.ToString());
						star.InnerRadiusPercentage = innerRadiusPercentage;
						if (shape == Neodynamic.WebControls.ImageDraw.FadeShape.RoundedStar)
						{
							star.Roundness = roundness;
						}

						starBitmap = star.RenderOutput(new Neodynamic.WebControls.ImageDraw.Fill(System.Drawing.Color.Transparent), false);
						try
						{
							DrawOnGraphicsAt(starBitmap, graphics, new System.Drawing.Point(offsetX, offsetY));
						}
						finally
						{
							if (starBitmap != null)
							{
								((System.IDisposable)starBitmap).Dispose();
							}
						}
					}

					break;
				case Neodynamic.WebControls.ImageDraw.FadeShape.Rectangle:
				case Neodynamic.WebControls.ImageDraw.FadeShape.Oval:
				case Neodynamic.WebControls.ImageDraw.FadeShape.RoundedRectangle:
					rectWidth = shapeWidth;
					rectHeight = shapeHeight;
					if (sizing == Neodynamic.WebControls.ImageDraw.FadeSizing.Auto)
					{
						if (location == Neodynamic.WebControls.ImageDraw.FadeLocation.Center)
						{
							offsetX += centerX - shapeWidth / 2;
							offsetY += centerY - shapeHeight / 2;
						}
						else
						{
							offsetX = x;
							offsetY = y;
						}
					}

					if (shape == Neodynamic.WebControls.ImageDraw.FadeShape.RoundedRectangle || shape == Neodynamic.WebControls.ImageDraw.FadeShape.Rectangle)
					{
						var rectangle = new Neodynamic.WebControls.ImageDraw.RectangleShapeElement(rectWidth, rectHeight);
						rectangle.StrokeWidth = 0;
						rectangle.Fill.AssignFromString(fill.ToString());
						if (shape == Neodynamic.WebControls.ImageDraw.FadeShape.RoundedRectangle)
						{
							rectangle.Roundness = roundness;
						}

						rectangleBitmap = rectangle.RenderOutput(new Neodynamic.WebControls.ImageDraw.Fill(System.Drawing.Color.Transparent), false);
						try
						{
							DrawOnGraphicsAt(rectangleBitmap, graphics, new System.Drawing.Point(offsetX, offsetY));
						}
						finally
						{
							if (rectangleBitmap != null)
							{
								((System.IDisposable)rectangleBitmap).Dispose();
							}
						}
					}
					else
					{
						var oval = new Neodynamic.WebControls.ImageDraw.OvalShapeElement();
						oval.Width = rectWidth;
						oval.Height = rectHeight;
						oval.StrokeWidth = 0;
						oval.Fill.AssignFromString(fill.ToString());

						ovalBitmap = oval.RenderOutput(new Neodynamic.WebControls.ImageDraw.Fill(System.Drawing.Color.Transparent), false);
						try
						{
							DrawOnGraphicsAt(ovalBitmap, graphics, new System.Drawing.Point(offsetX, offsetY));
						}
						finally
						{
							if (ovalBitmap != null)
							{
								((System.IDisposable)ovalBitmap).Dispose();
							}
						}
					}

					break;
				case Neodynamic.WebControls.ImageDraw.FadeShape.Path:
				case Neodynamic.WebControls.ImageDraw.FadeShape.RoundedPath:
					try
					{
						tension = 0f;
						if (shape == Neodynamic.WebControls.ImageDraw.FadeShape.RoundedPath)
						{
							tension = roundness / 100f;
						}

						System.Drawing.Point[] points = GeometryHelper.ParsePoints(pathPoints);
						System.Drawing.PointF[] pointsF = new System.Drawing.PointF[points.Length];
						for (int i = 0; i < points.Length; i++)
						{
							pointsF[i] = new System.Drawing.PointF(points[i].X, points[i].Y);
						}

						// Paths skip the offsets. The brush spans a shapeWidth x shapeHeight box
						// at the origin and receives the points for brush types that follow the
						// shape. A bad point list is swallowed and leaves the mask empty.
						brush = fill.CreateBrush(new System.Drawing.Rectangle(0, 0, shapeWidth, shapeHeight), pointsF, tension, false);
						try
						{
							graphics.FillClosedCurve(brush, points, System.Drawing.Drawing2D.FillMode.Alternate, tension);
						}
						finally
						{
							if (brush != null)
							{
								((System.IDisposable)brush).Dispose();
							}
						}
					}
					catch
					{
					}

					break;
			}
		}
		finally
		{
			if (graphics != null)
			{
				((System.IDisposable)graphics).Dispose();
			}
		}

		return mask;
	}

	/// <summary>
	/// Keeps a focal region in color and the rest gray. A clone taken first keeps the original
	/// colors. Without invert, the bitmap is grayed and the clone, masked by CreateFadeMask, is
	/// drawn over it. With invert, the masked clone is grayed instead, giving a gray region over a
	/// colored image. The Focal enums are cast by numeric value to the Fade enums, so their values
	/// must line up.
	/// </summary>
	public static void ApplyFocalFade(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.FocalShape shape, Neodynamic.WebControls.ImageDraw.FocalSizing sizing, Neodynamic.WebControls.ImageDraw.FocalLocation location, int x, int y, Neodynamic.WebControls.ImageDraw.Fill fill, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage, bool invert)
	{
		using (System.Drawing.Bitmap focus = CloneBitmap(bitmap))
		{
			if (!invert)
			{
				ApplyGrayscale(bitmap);
			}

			using (System.Drawing.Bitmap mask = CreateFadeMask(bitmap, (Neodynamic.WebControls.ImageDraw.FadeShape)shape, (Neodynamic.WebControls.ImageDraw.FadeSizing)sizing, (Neodynamic.WebControls.ImageDraw.FadeLocation)location, x, y, fill, width, height, pathPoints, starPoints, polygonSides, roundness, innerRadiusPercentage))
			{
				ApplyMaskMultiply(focus, mask);
				if (invert)
				{
					ApplyGrayscale(focus);
				}
			}

			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				DrawOnGraphics(focus, graphics);
			}
		}
	}

	/// <summary>
	/// Keeps the focal region sharp and blurs the rest. A blurred copy from CreateShadowCopy is
	/// drawn over the bitmap first, then the masked sharp clone on top. There is no invert option.
	/// </summary>
	public static void ApplyFocalFadeBlurred(System.Drawing.Bitmap bitmap, int blur, Neodynamic.WebControls.ImageDraw.FocalShape shape, Neodynamic.WebControls.ImageDraw.FocalSizing sizing, Neodynamic.WebControls.ImageDraw.FocalLocation location, int x, int y, Neodynamic.WebControls.ImageDraw.Fill fill, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage)
	{
		using (System.Drawing.Bitmap focus = CloneBitmap(bitmap))
		{
			using (System.Drawing.Bitmap blurred = CreateShadowCopy(bitmap, blur))
			{
				using (System.Drawing.Bitmap mask = CreateFadeMask(bitmap, (Neodynamic.WebControls.ImageDraw.FadeShape)shape, (Neodynamic.WebControls.ImageDraw.FadeSizing)sizing, (Neodynamic.WebControls.ImageDraw.FadeLocation)location, x, y, fill, width, height, pathPoints, starPoints, polygonSides, roundness, innerRadiusPercentage))
				{
					ApplyMaskMultiply(focus, mask);
				}

				using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
				{
					DrawOnGraphics(blurred, graphics);
					DrawOnGraphics(focus, graphics);
				}
			}
		}
	}

	/// <summary>
	/// Keys on the given color, alpha included; see ApplyChromaKeyRange.
	/// </summary>
	public static void ApplyChromaKeyColor(System.Drawing.Bitmap bitmap, System.Drawing.Color color, int tolerance, int mode)
	{
		ApplyChromaKey(bitmap, color.A, color.R, color.G, color.B, tolerance, mode);
	}

	public static void ApplyChromaKey(System.Drawing.Bitmap bitmap, byte alpha, byte red, byte green, byte blue, int tolerance, int mode)
	{
		ApplyChromaKeyRange(bitmap, false, alpha, red, green, blue, tolerance, mode);
	}

	/// <summary>
	/// auto is not read; the key color is always taken from the top-left pixel.
	/// </summary>
	public static void ApplyAutoChromaKey(System.Drawing.Bitmap bitmap, bool auto, int tolerance, int mode)
	{
		ApplyChromaKeyRange(bitmap, true, 0, 0, 0, 0, tolerance, mode);
	}

	/// <summary>
	/// Makes a pixel transparent when all four channels lie within tolerance of the key, inclusive:
	/// key A 255, R 0, G 255, B 0 with tolerance 10 matches a pixel A 250, R 8, G 247, B 5. Mode 0
	/// scans the whole image. Modes 1 to 4 sweep in from the left, right, top or bottom and stop
	/// after the first column or row holding any non-matching pixel, trimming solid key-colored
	/// margins while leaving matching pixels further in. Other modes change nothing, and only alpha
	/// is written.
	/// </summary>
	public static void ApplyChromaKeyRange(System.Drawing.Bitmap bitmap, bool useCornerColor, byte alpha, byte red, byte green, byte blue, int tolerance, int mode)
	{
		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);

		int x, y;
		bool stop;
		int width, height, greenMax, greenMin, redMax, redMin, blueMax, blueMin, alphaMax, alphaMin;

		ChannelData channels = new ChannelData();

		PixelHelper.ReadChannels(bitmap, data, ref channels);
		width = bitmap.Width;
		height = bitmap.Height;
		if (useCornerColor)
		{
			// Auto keying samples the top-left pixel, alpha included.
			alpha = channels.Alpha()[0, 0];
			red = channels.Red()[0, 0];
			green = channels.Green()[0, 0];
			blue = channels.Blue()[0, 0];
		}

		// The bounds are ints, so key ± tolerance can pass 0 or 255 without wrapping; a negative
		// tolerance makes every minimum exceed its maximum, so nothing matches.
		greenMax = green + tolerance;
		greenMin = green - tolerance;
		redMax = red + tolerance;
		redMin = red - tolerance;
		blueMax = blue + tolerance;
		blueMin = blue - tolerance;
		alphaMax = alpha + tolerance;
		alphaMin = alpha - tolerance;
		stop = false;
		switch (mode)
		{
			case 0:
				for (x = 0; x < width; x++)
				{
					for (y = 0; y < height; y++)
					{
						if (channels.Alpha()[x, y] >= alphaMin && channels.Alpha()[x, y] <= alphaMax && channels.Red()[x, y] >= redMin && channels.Red()[x, y] <= redMax && channels.Green()[x, y] >= greenMin && channels.Green()[x, y] <= greenMax && channels.Blue()[x, y] >= blueMin && channels.Blue()[x, y] <= blueMax)
						{
							channels.Alpha()[x, y] = 0;
						}
					}
				}

				break;
			case 1:
				for (x = 0; x < width; x++)
				{
					for (y = 0; y < height; y++)
					{
						// stop is set by any non-matching pixel but tested only after the column
						// ends, so matching pixels later in that column are still cleared.
						if (channels.Alpha()[x, y] >= alphaMin && channels.Alpha()[x, y] <= alphaMax && channels.Red()[x, y] >= redMin && channels.Red()[x, y] <= redMax && channels.Green()[x, y] >= greenMin && channels.Green()[x, y] <= greenMax && channels.Blue()[x, y] >= blueMin && channels.Blue()[x, y] <= blueMax)
						{
							channels.Alpha()[x, y] = 0;
						}
						else
						{
							stop = true;
						}
					}

					if (stop)
					{
						break;
					}
				}

				break;
			case 2:
				// Same sweep as mode 1, from the rightmost column inward.
				for (x = width - 1; x >= 0; x--)
				{
					for (y = 0; y < height; y++)
					{
						if (channels.Alpha()[x, y] >= alphaMin && channels.Alpha()[x, y] <= alphaMax && channels.Red()[x, y] >= redMin && channels.Red()[x, y] <= redMax && channels.Green()[x, y] >= greenMin && channels.Green()[x, y] <= greenMax && channels.Blue()[x, y] >= blueMin && channels.Blue()[x, y] <= blueMax)
						{
							channels.Alpha()[x, y] = 0;
						}
						else
						{
							stop = true;
						}
					}

					if (stop)
					{
						break;
					}
				}

				break;
			case 3:
				// Same sweep by rows from the top; mode 4 sweeps from the bottom.
				for (y = 0; y < height; y++)
				{
					for (x = 0; x < width; x++)
					{
						if (channels.Alpha()[x, y] >= alphaMin && channels.Alpha()[x, y] <= alphaMax && channels.Red()[x, y] >= redMin && channels.Red()[x, y] <= redMax && channels.Green()[x, y] >= greenMin && channels.Green()[x, y] <= greenMax && channels.Blue()[x, y] >= blueMin && channels.Blue()[x, y] <= blueMax)
						{
							channels.Alpha()[x, y] = 0;
						}
						else
						{
							stop = true;
						}
					}

					if (stop)
					{
						break;
					}
				}

				break;
			case 4:
				for (y = height - 1; y >= 0; y--)
				{
					for (x = 0; x < width; x++)
					{
						if (channels.Alpha()[x, y] >= alphaMin && channels.Alpha()[x, y] <= alphaMax && channels.Red()[x, y] >= redMin && channels.Red()[x, y] <= redMax && channels.Green()[x, y] >= greenMin && channels.Green()[x, y] <= greenMax && channels.Blue()[x, y] >= blueMin && channels.Blue()[x, y] <= blueMax)
						{
							channels.Alpha()[x, y] = 0;
						}
						else
						{
							stop = true;
						}
					}

					if (stop)
					{
						break;
					}
				}

				break;
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Keys a clone, then trims transparent margins. CropToContent always returns another bitmap,
	/// so the intermediate clone can be disposed and the input stays unchanged.
	/// </summary>
	public static System.Drawing.Bitmap ApplyChromaKeyCopy(System.Drawing.Bitmap bitmap, byte alpha, byte red, byte green, byte blue, int tolerance, int mode)
	{
		using (var copy = CloneBitmap(bitmap))
		{
			ApplyChromaKey(copy, alpha, red, green, blue, tolerance, mode);
			return CropToContent(copy);
		}
	}

	/// <summary>
	/// Replaces every pixel within tolerance of the key color, using the same inclusive per-channel
	/// test as the chroma key, with the new ARGB value. When key and replacement are equal the
	/// bitmap is not touched.
	/// </summary>
	public static void ReplaceColorMatch(System.Drawing.Bitmap bitmap, byte alpha, byte red, byte green, byte blue, int tolerance, byte newAlpha, byte newRed, byte newGreen, byte newBlue)
	{
		if (alpha == newAlpha && red == newRed && green == newGreen && blue == newBlue)
		{
			return;
		}

		int x, y;
		ChannelData channels;

		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels);
		int width = bitmap.Width;
		int height = bitmap.Height;
		int greenMax = green + tolerance;
		int greenMin = green - tolerance;
		int redMax = red + tolerance;
		int redMin = red - tolerance;
		int blueMax = blue + tolerance;
		int blueMin = blue - tolerance;
		int alphaMax = alpha + tolerance;
		int alphaMin = alpha - tolerance;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				if (channels.Alpha()[x, y] >= alphaMin && channels.Alpha()[x, y] <= alphaMax && channels.Red()[x, y] >= redMin && channels.Red()[x, y] <= redMax && channels.Green()[x, y] >= greenMin && channels.Green()[x, y] <= greenMax && channels.Blue()[x, y] >= blueMin && channels.Blue()[x, y] <= blueMax)
				{
					channels.Alpha()[x, y] = newAlpha;
					channels.Red()[x, y] = newRed;
					channels.Blue()[x, y] = newBlue;
					channels.Green()[x, y] = newGreen;
				}
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Grays the image, then maps each gray level g linearly from color at g 0 to white at g 255:
	/// channel = c + (255 - c)*g/255, in integer math. With color (200, 100, 0), gray 128 becomes
	/// (227, 177, 128). Opaque pixels take color's alpha, partly transparent ones are scaled by it,
	/// and transparent ones are left alone.
	/// </summary>
	public static void ApplyTintColor(System.Drawing.Bitmap bitmap, System.Drawing.Color color)
	{
		ApplyGrayscale(bitmap);

		int x, y;
		ChannelData channels;
		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);

		channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels);
		byte alpha;
		int width = bitmap.Width;
		int height = bitmap.Height;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				alpha = channels.Alpha()[x, y];
				if (alpha > 0)
				{
					byte red = (byte)(color.R + (255 - color.R) * channels.Red()[x, y] / 255);
					byte blue = (byte)(color.B + (255 - color.B) * channels.Blue()[x, y] / 255);
					byte green = (byte)(color.G + (255 - color.G) * channels.Green()[x, y] / 255);
					channels.Red()[x, y] = red;
					channels.Green()[x, y] = green;
					channels.Blue()[x, y] = blue;
					if (alpha == 255)
					{
						channels.Alpha()[x, y] = color.A;
					}
					else
					{
						channels.Alpha()[x, y] = (byte)(color.A * alpha / 255);
					}
				}
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Draws a captioned panel: a rounded rectangle filled with backgroundBrush and stroked with
	/// borderColor, the image inset by padding and clipped to its own rounded rectangle, and text
	/// below the image. The image area is the size less padding and is skipped when either side is
	/// not positive. A 300x260 panel with padding 10, 10, 10, 60 gives a 280x190 image and a
	/// caption at y 210, 40 high.
	/// </summary>
	public static System.Drawing.Bitmap DrawTextPanel(System.Drawing.Bitmap bitmap, int width, int height, int radius, Neodynamic.WebControls.ImageDraw.Padding padding, System.Drawing.Color imageBorderColor, System.Drawing.Brush backgroundBrush, System.Drawing.Color borderColor, System.Drawing.Font font, System.Drawing.Color textColor, string text, System.Drawing.Text.TextRenderingHint textRenderingHint, System.Drawing.StringFormat format, float borderWidth, float imageBorderWidth, Neodynamic.WebControls.ImageDraw.Corners corners, Neodynamic.WebControls.ImageDraw.Corners imageCorners)
	{
		System.Drawing.Graphics graphics;
		System.Drawing.Drawing2D.GraphicsPath path;
		int imageHeight;
		System.Drawing.Pen pen;
		var imageWidth = width - (padding.Left + padding.Right);
		imageHeight = height - (padding.Top + padding.Bottom);
		System.Drawing.Bitmap panel;
		int textWidth, textHeight;
		System.Drawing.SolidBrush textBrush;
		bool hasImage = imageWidth > 0 && imageHeight > 0;
		panel = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		graphics = System.Drawing.Graphics.FromImage(panel);
		graphics.Clear(System.Drawing.Color.Transparent);
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		graphics.TextRenderingHint = textRenderingHint;
		bool hasText;
		System.Drawing.Rectangle imageRect;

		// Inset by half borderWidth, because the stroke is centered on the path; this keeps it
		// inside the bitmap.
		var rounded = new Neodynamic.WebControls.ImageDraw.RoundedRectangle(borderWidth / 2, borderWidth / 2, width - borderWidth, height - borderWidth, radius);
		rounded.SetCorners(corners);
		path = rounded.GetPath();
		graphics.FillPath(backgroundBrush, path);
		pen = new System.Drawing.Pen(borderColor, borderWidth);
		graphics.DrawPath(pen, path);

		if (hasImage)
		{
			imageRect = new System.Drawing.Rectangle(padding.Left, padding.Top, imageWidth, imageHeight);

			rounded = new Neodynamic.WebControls.ImageDraw.RoundedRectangle(imageRect.X + imageBorderWidth / 2f, imageRect.Y + imageBorderWidth / 2f, imageRect.Width - imageBorderWidth, imageRect.Height - imageBorderWidth, radius);
			rounded.SetCorners(imageCorners);
			path = rounded.GetPath();
			graphics.SetClip(path);
			graphics.DrawImage(bitmap, imageRect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
			graphics.ResetClip();
			pen = new System.Drawing.Pen(imageBorderColor, imageBorderWidth);
			graphics.DrawPath(pen, path);
		}

		textWidth = imageWidth;
		// The caption is the image width wide and starts padding.Top below the image. Its height
		// leaves padding.Top at the bottom, so the top padding also serves as the gap and the
		// bottom margin. Text is drawn only when both caption sides are positive.
		textHeight = height - (imageHeight + padding.Top * 3);

		hasText = textWidth > 0 && textHeight > 0;
		if (hasText)
		{
			textBrush = new System.Drawing.SolidBrush(textColor);
			graphics.DrawString(text, font, textBrush, new System.Drawing.RectangleF(padding.Left, padding.Top * 2 + imageHeight, textWidth, textHeight), format);
			textBrush.Dispose();
		}

		pen.Dispose();
		path.Dispose();
		graphics.Dispose();
		return panel;
	}

	/// <summary>
	/// Fills a background and draws two dotted lines dotSize thick, top and bottom when horizontal
	/// or left and right otherwise. The image goes between them, clipped to a rounded rectangle of
	/// radius. Across the lines the image loses four dot sizes, along them one: a horizontal
	/// 300x200 frame with 10-pixel dots gives a 290x160 image at (5, 20).
	/// </summary>
	public static System.Drawing.Bitmap DrawDottedFrame(System.Drawing.Bitmap bitmap, int width, int height, int dotSize, System.Drawing.Color dotColor, int radius, System.Drawing.Brush backgroundBrush, bool horizontal)
	{
		System.Drawing.Graphics graphics;
		System.Drawing.Pen dotPen;
		int imageWidth = 0;
		int imageHeight = 0;

		if (horizontal)
		{
			imageWidth = width - dotSize;
			imageHeight = height - dotSize * 4;
		}
		else
		{
			imageWidth = width - dotSize * 4;
			imageHeight = height - dotSize;
		}

		System.Drawing.Drawing2D.GraphicsPath path;
		System.Drawing.Bitmap frame;

		System.Drawing.Pen outlinePen;

		bool hasImage = imageWidth > 0 && imageHeight > 0;
		frame = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		graphics = System.Drawing.Graphics.FromImage(frame);
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

		graphics.FillRectangle(backgroundBrush, 0, 0, width, height);
		dotPen = new System.Drawing.Pen(dotColor, dotSize);
		dotPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
		if (horizontal)
		{
			graphics.DrawLine(dotPen, dotSize / 2, dotSize, width, dotSize);
			graphics.DrawLine(dotPen, dotSize / 2, height - dotSize, width, height - dotSize);
		}
		else
		{
			graphics.DrawLine(dotPen, dotSize, dotSize / 2, dotSize, height);
			graphics.DrawLine(dotPen, width - dotSize, dotSize / 2, width - dotSize, height);
		}

		dotPen.Dispose();
		if (hasImage)
		{
			System.Drawing.Rectangle imageRect;
			if (horizontal)
			{
				imageRect = new System.Drawing.Rectangle(dotSize / 2, dotSize * 2, imageWidth, imageHeight);
			}
			else
			{
				imageRect = new System.Drawing.Rectangle(dotSize * 2, dotSize / 2, imageWidth, imageHeight);
			}

			var rounded = new Neodynamic.WebControls.ImageDraw.RoundedRectangle(imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height, radius);
			path = rounded.GetPath();
			graphics.SetClip(path);
			graphics.DrawImage(bitmap, imageRect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
			graphics.ResetClip();
			// A 1-pixel stroke in the background brush is drawn over the clip path's edge.
			outlinePen = new System.Drawing.Pen(backgroundBrush, 1);
			graphics.DrawPath(outlinePen, path);
			outlinePen.Dispose();
			path.Dispose();
		}

		graphics.Dispose();
		return frame;
	}

	/// <summary>
	/// Draws the text at the origin as a path, stroked with outlineColor and then filled with
	/// color, so only the outer half of the stroke shows. The Graphics is translated by the negated
	/// ink bounds from MeasureTextBounds, inflated by outlineWidth, so the outline's top-left lands
	/// near (0, 0). The translation and quality settings stay on the caller's Graphics.
	/// </summary>
	public static void DrawOutlinedText(System.Drawing.Graphics graphics, string text, System.Drawing.Font font, System.Drawing.Color color, System.Drawing.Color outlineColor, int outlineWidth)
	{
		System.Drawing.RectangleF bounds = MeasureTextBounds(text, font, new System.Drawing.PointF(0f, 0f), System.Drawing.StringFormat.GenericDefault);
		bounds.Inflate(outlineWidth, outlineWidth);
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddString(text, font.FontFamily, (int)font.Style, font.Size, new System.Drawing.PointF(0f, 0f), System.Drawing.StringFormat.GenericDefault);
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
		graphics.TranslateTransform(-bounds.X, -bounds.Y);
		System.Drawing.Pen pen = new System.Drawing.Pen(outlineColor, outlineWidth);
		graphics.DrawPath(pen, path);
		System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);
		graphics.FillPath(brush, path);
		brush.Dispose();
		pen.Dispose();
		path.Dispose();
	}

	/// <summary>
	/// Single-outline form of DrawStyledText with empty outline lists; a positive outlineWidth
	/// becomes a one-entry list there.
	/// </summary>
	public static void DrawTextWithOptions(System.Drawing.Graphics graphics, string text, System.Drawing.Font font, System.Drawing.Color color, System.Drawing.Color outlineColor, int outlineWidth, System.Drawing.StringFormat format, System.Drawing.Text.TextRenderingHint textRenderingHint, System.Drawing.RectangleF layout, bool useOutline, int wrapWidth, int resolution)
	{
		DrawStyledText(graphics, text, font, color, outlineColor, outlineWidth, format, textRenderingHint, layout, useOutline, wrapWidth, resolution, string.Empty, string.Empty);
	}

	/// <summary>
	/// Draws text either plainly with DrawString or, when outline widths are present, as a glyph
	/// path stroked with stacked pens and then filled. A positive outlineWidth replaces both lists
	/// with one width and color. The choice between the two is made by outlineWidths alone;
	/// useOutline only selects the measuring routine. Transforms and quality settings are left on
	/// the caller's Graphics.
	/// </summary>
	public static void DrawStyledText(System.Drawing.Graphics graphics, string text, System.Drawing.Font font, System.Drawing.Color color, System.Drawing.Color outlineColor, int outlineWidth, System.Drawing.StringFormat format, System.Drawing.Text.TextRenderingHint textRenderingHint, System.Drawing.RectangleF layout, bool useOutline, int wrapWidth, int resolution, string outlineWidths, string outlineColors)
	{
		if (outlineWidth > 0)
		{
			outlineWidths = outlineWidth.ToString();
			outlineColors = System.Drawing.ColorTranslator.ToHtml(outlineColor);
		}

		float halfOutline;
		System.Drawing.Drawing2D.GraphicsPath path;
		int i;
		int[] widths;
		System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;
		// With an empty layout, outlined text is measured with its pens. Plain text gets its size
		// measured at resolution, wrapped to wrapWidth when non-zero, and stored in layout's size.
		// For non-empty text layout is then no longer Empty, so plain text is drawn into that
		// rectangle at (0, 0).
		if (layout == System.Drawing.RectangleF.Empty)
		{
			if (useOutline && !string.IsNullOrEmpty(outlineWidths))
			{
				bounds = MeasureOutlinedTextBounds(text, font, new System.Drawing.PointF(0, 0), format, outlineWidths);
			}
			else
			{
				if (wrapWidth == 0)
				{
					bounds.Size = MeasureStringAtResolution(text, font, format, resolution);
				}
				else
				{
					bounds.Size = MeasureStringWrapped(text, font, wrapWidth, format, resolution);
				}

				layout.Size = bounds.Size;
			}
		}
		else if (useOutline && !string.IsNullOrEmpty(outlineWidths))
		{
			bounds = MeasureOutlinedTextBoundsInRect(text, font, layout, format, outlineWidths);
		}
		else
		{
			bounds = MeasureTextBoundsInRect(text, font, layout, format);
		}

		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		graphics.TextRenderingHint = textRenderingHint;
		System.Drawing.Pen pen;
		System.Drawing.Brush textBrush;
		if (!string.IsNullOrEmpty(outlineWidths) && outlineWidths.Length > 0)
		{
			path = new System.Drawing.Drawing2D.GraphicsPath();
			try
			{
				widths = ParseIntList(outlineWidths);

				System.Drawing.Brush fillBrush;

				System.Drawing.Color[] colors = ParseColorList(outlineColors, widths.Length);

				// Half the widest pen, which equals the plain sum of widths: 2 and 3 give 5, the
				// distance the outline reaches outside the glyphs.
				halfOutline = SumDoubledFrom(widths, 0) / 2f;
				if (layout == System.Drawing.RectangleF.Empty)
				{
					// bounds has an offset only when it came from MeasureOutlinedTextBounds, so
					// the widest stroke starts at the origin; otherwise X and Y are 0 and there is
					// no shift.
					graphics.TranslateTransform(-bounds.X, -bounds.Y);
					path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), new System.Drawing.PointF(0, 0), format);
				}
				else
				{
					// With a layout, the text is nudged inward by halfOutline: Near moves right or
					// down, Far left or up, and Center leaves that axis, so centered both ways
					// gives no shift.
					if (format.Alignment == System.Drawing.StringAlignment.Near)
					{
						if (format.LineAlignment == System.Drawing.StringAlignment.Near)
						{
							graphics.TranslateTransform(halfOutline, halfOutline);
						}
						else if (format.LineAlignment == System.Drawing.StringAlignment.Center)
						{
							graphics.TranslateTransform(halfOutline, 0f);
						}
						else
						{
							graphics.TranslateTransform(halfOutline, -halfOutline);
						}
					}
					else if (format.Alignment == System.Drawing.StringAlignment.Far)
					{
						if (format.LineAlignment == System.Drawing.StringAlignment.Near)
						{
							graphics.TranslateTransform(-halfOutline, halfOutline);
						}
						else if (format.LineAlignment == System.Drawing.StringAlignment.Center)
						{
							graphics.TranslateTransform(-halfOutline, 0f);
						}
						else
						{
							graphics.TranslateTransform(-halfOutline, -halfOutline);
						}
					}
					else if (format.Alignment == System.Drawing.StringAlignment.Center)
					{
						if (format.LineAlignment == System.Drawing.StringAlignment.Near)
						{
							graphics.TranslateTransform(0f, halfOutline);
						}
						else if (format.LineAlignment == System.Drawing.StringAlignment.Far)
						{
							graphics.TranslateTransform(0f, -halfOutline);
						}
					}

					path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), layout, format);
				}

				// Pens are drawn in list order from widest to narrowest, each showing as a band
				// around the next. Widths 2 and 3 with colors red and blue draw red 10 wide and
				// blue 6 wide, leaving 2 pixels of red outside 3 pixels of blue, before the fill
				// covers the inner halves. Round joins keep wide strokes from forming spikes at
				// sharp glyph corners.
				for (i = 0; i < widths.Length; i++)
				{
					pen = new System.Drawing.Pen(colors[i], SumDoubledFrom(widths, i));
					try
					{
						pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
						graphics.DrawPath(pen, path);
					}
					finally
					{
						((System.IDisposable)pen).Dispose();
					}
				}

				fillBrush = new System.Drawing.SolidBrush(color);
				try
				{
					graphics.FillPath(fillBrush, path);
				}
				finally
				{
					((System.IDisposable)fillBrush).Dispose();
				}
			}
			finally
			{
				((System.IDisposable)path).Dispose();
			}
		}
		else
		{
			textBrush = new System.Drawing.SolidBrush(color);
			try
			{
				if (layout == System.Drawing.RectangleF.Empty)
				{
					graphics.DrawString(text, font, textBrush, new System.Drawing.PointF(0, 0), format);
				}
				else
				{
					graphics.DrawString(text, font, textBrush, layout, format);
				}
			}
			finally
			{
				((System.IDisposable)textBrush).Dispose();
			}
		}
	}

	/// <summary>
	/// Draws text as a path like DrawStyledText, but first scales the Graphics by scaleX and scaleY
	/// and translates by the negated bounds given by the caller. The translation is applied in
	/// unscaled path units, so bounds are in path units and the measured box maps to the origin
	/// before stretching. Without outline widths only the fill is drawn.
	/// </summary>
	public static void DrawScaledText(System.Drawing.Graphics graphics, string text, System.Drawing.Font font, System.Drawing.Color color, System.Drawing.StringFormat format, System.Drawing.Text.TextRenderingHint textRenderingHint, string outlineWidths, string outlineColors, float scaleX, float scaleY, System.Drawing.RectangleF bounds)
	{
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		graphics.TextRenderingHint = textRenderingHint;
		int[] widths;
		int i;
		var path = new System.Drawing.Drawing2D.GraphicsPath();
		try
		{
			widths = null;
			System.Drawing.Pen pen;

			System.Drawing.Color[] colors = null;

			if (!string.IsNullOrEmpty(outlineWidths) && outlineWidths.Length > 0)
			{
				widths = ParseIntList(outlineWidths);
				colors = ParseColorList(outlineColors, widths.Length);
			}

			graphics.ScaleTransform(scaleX, scaleY);
			graphics.TranslateTransform(-bounds.X, -bounds.Y);
			path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), new System.Drawing.PointF(0, 0), format);
			if (!string.IsNullOrEmpty(outlineWidths) && outlineWidths.Length > 0)
			{
				for (i = 0; i < widths.Length; i++)
				{
					pen = new System.Drawing.Pen(colors[i], SumDoubledFrom(widths, i));
					try
					{
						pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
						graphics.DrawPath(pen, path);
					}
					finally
					{
						((System.IDisposable)pen).Dispose();
					}
				}
			}

			System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);
			try
			{
				graphics.FillPath(brush, path);
			}
			finally
			{
				((System.IDisposable)brush).Dispose();
			}
		}
		finally
		{
			((System.IDisposable)path).Dispose();
		}
	}

	/// <summary>
	/// Routes to DrawCircularWordArt when the name of shape.Shape starts with either of two
	/// prefixes from ResourceStrings, and to DrawWordArtPath otherwise. The test uses the enum's
	/// ToString, so renaming members changes the routing.
	/// </summary>
	public static void DrawWordArt(System.Drawing.Graphics graphics, string text, System.Drawing.Font font, Neodynamic.WebControls.ImageDraw.Fill fill, Neodynamic.WebControls.ImageDraw.Fill outlineFill, int outlineWidth, System.Drawing.StringFormat format, System.Drawing.RectangleF layout, int resolution, Neodynamic.WebControls.ImageDraw.WordArtShape shape, System.Drawing.Size size)
	{
		string shapeName = shape.Shape.ToString();
		if (shapeName.StartsWith(ResourceStrings.GetString(-684606002)) || shapeName.StartsWith(ResourceStrings.GetString(-684605989)))
		{
			DrawCircularWordArt(graphics, text, font, fill, outlineFill, outlineWidth, format, layout, shape, size);
			return;
		}

		DrawWordArtPath(graphics, text, font, fill, outlineFill, outlineWidth, format, layout, resolution, shape, size);
	}

	/// <summary>
	/// Builds the text's glyph path. For any shape other than Plain, it moves every path point
	/// through a WarpMapper made from the shape's warp points for size and the text bounds, keeping
	/// the point types so curves stay curves. Outline and fill brushes are created over the final
	/// bounds, with the four corners passed for brush types that follow a quad. Disposal of the
	/// Graphics and the state left on it belong to the caller.
	/// </summary>
	public static void DrawWordArtPath(System.Drawing.Graphics graphics, string text, System.Drawing.Font font, Neodynamic.WebControls.ImageDraw.Fill fill, Neodynamic.WebControls.ImageDraw.Fill outlineFill, int outlineWidth, System.Drawing.StringFormat format, System.Drawing.RectangleF layout, int resolution, Neodynamic.WebControls.ImageDraw.WordArtShape shape, System.Drawing.Size size)
	{
		System.Drawing.Drawing2D.GraphicsPath path;
		System.Drawing.PointF[] corners;
		System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

		if (layout == System.Drawing.RectangleF.Empty)
		{
			bounds = MeasureTextBounds(text, font, new System.Drawing.PointF(0, 0), format);
		}
		else
		{
			bounds = MeasureTextBoundsInRect(text, font, layout, format);
		}

		// Inflated by outlineWidth before any use, so the warp's source box and the empty-layout
		// translation include the outline; the ink then starts outlineWidth pixels in from the
		// origin.
		bounds.Inflate(outlineWidth, outlineWidth);
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		if (layout == System.Drawing.RectangleF.Empty)
		{
			graphics.TranslateTransform(-bounds.X, -bounds.Y);
		}

		path = new System.Drawing.Drawing2D.GraphicsPath();
		if (layout == System.Drawing.RectangleF.Empty)
		{
			path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), new System.Drawing.PointF(0, 0), format);
		}
		else
		{
			path.AddString(text, font.FontFamily, (int)font.Style, GetFontLineHeight(font), layout, format);
		}

		System.Drawing.Brush outlineBrush;

		System.Drawing.Pen outlinePen;

		System.Drawing.Brush fillBrush;
		if (shape.Shape != Neodynamic.WebControls.ImageDraw.WarpShape.Plain)
		{
			System.Drawing.PointF[] points = path.PathPoints;

			WarpMapper mapper = new WarpMapper(shape.GetWarpPoints(size), bounds);
			mapper.Transform(ref points, points.Length);
			byte[] types = path.PathTypes;
			path.Dispose();
			path = new System.Drawing.Drawing2D.GraphicsPath(points, types);
			// Bounds are measured again on the warped path so the brushes cover the new shape.
			bounds = path.GetBounds();
		}

		corners = new System.Drawing.PointF[4];
		corners[0].X = bounds.X;
		corners[0].Y = bounds.Y;
		corners[1].X = bounds.Right;
		corners[1].Y = bounds.Y;
		corners[2].X = bounds.Right;
		corners[2].Y = bounds.Bottom;
		corners[3].X = bounds.X;
		corners[3].Y = bounds.Bottom;
		if (outlineWidth > 0)
		{
			outlineBrush = outlineFill.CreateBrush(System.Drawing.Rectangle.Round(bounds), corners, 0f, false);
			try
			{
				outlinePen = new System.Drawing.Pen(outlineBrush, outlineWidth);
				try
				{
					outlinePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
					graphics.DrawPath(outlinePen, path);
				}
				finally
				{
					((System.IDisposable)outlinePen).Dispose();
				}
			}
			finally
			{
				if (outlineBrush != null)
				{
					((System.IDisposable)outlineBrush).Dispose();
				}
			}
		}

		fillBrush = fill.CreateBrush(System.Drawing.Rectangle.Round(bounds), corners, 0f, false);
		try
		{
			graphics.FillPath(fillBrush, path);
		}
		finally
		{
			if (fillBrush != null)
			{
				((System.IDisposable)fillBrush).Dispose();
			}
		}

		path.Dispose();
	}

	/// <summary>
	/// Places the text one character at a time on a circle centered in size. Each glyph is
	/// translated to its point, rotated to lie along the circle unless Perpendicular, then stroked
	/// and filled. ResetTransform after each character also clears any transform the caller had
	/// set.
	/// </summary>
	public static void DrawCircularWordArt(System.Drawing.Graphics graphics, string text, System.Drawing.Font font, Neodynamic.WebControls.ImageDraw.Fill fill, Neodynamic.WebControls.ImageDraw.Fill outlineFill, int outlineWidth, System.Drawing.StringFormat format, System.Drawing.RectangleF layout, Neodynamic.WebControls.ImageDraw.WordArtShape shape, System.Drawing.Size size)
	{
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

		float currentAngle, rangeAngle;
		string circleText;
		float startAngle;
		int index;
		System.Drawing.Drawing2D.GraphicsPath charPath;
		bool vertical;
		float radius, arcPerDegree;
		System.Drawing.SizeF charSize;
		double radians;
		System.Drawing.Brush outlineBrush;
		System.Drawing.Pen outlinePen;
		System.Drawing.Brush fillBrush;

		bool justify = shape.CircleTextJustify;
		vertical = false;
		bool perpendicular = false;
		if (shape.CircleTextLayout == Neodynamic.WebControls.ImageDraw.CircleTextLayout.Vertical)
		{
			vertical = true;
		}
		else if (shape.CircleTextLayout == Neodynamic.WebControls.ImageDraw.CircleTextLayout.Perpendicular)
		{
			perpendicular = true;
		}

		startAngle = shape.CircleTextStartingAngle;
		rangeAngle = shape.CircleTextRangeAngle;
		// Each semicircle shape fixes a 180-degree arc: SemicirclePathUp starts at 180 (left) and
		// runs over the top to 0 (right), and SemicirclePathDown starts at 0 and runs under the
		// bottom.
		if (shape.Shape == Neodynamic.WebControls.ImageDraw.WarpShape.SemicirclePathDown)
		{
			startAngle = 0f;
			rangeAngle = 180f;
		}

		if (shape.Shape == Neodynamic.WebControls.ImageDraw.WarpShape.SemicirclePathLeft)
		{
			startAngle = 270f;
			rangeAngle = 180f;
		}

		if (shape.Shape == Neodynamic.WebControls.ImageDraw.WarpShape.SemicirclePathRight)
		{
			startAngle = 90f;
			rangeAngle = 180f;
		}

		if (shape.Shape == Neodynamic.WebControls.ImageDraw.WarpShape.SemicirclePathUp)
		{
			startAngle = 180f;
			rangeAngle = 180f;
		}

		float arcLength;
		System.Drawing.SizeF previousSize;
		float halfHeight, offsetX, offsetY;
		bool noOutline;
		System.Drawing.SizeF defaultSize;
		int centerX, centerY;
		float diameter;
		System.Drawing.Rectangle brushRect;
		// defaultSize, measured from a sample string from ResourceStrings, replaces glyphs with
		// empty bounds such as spaces. Its width is also how far inside the circle's edge the text
		// runs.
		System.Drawing.RectangleF sampleBounds = MeasureTextBounds(ResourceStrings.GetString(-684605972), font, System.Drawing.PointF.Empty, format);
		defaultSize = sampleBounds.Size;
		defaultSize.Height += outlineWidth * 2;
		centerX = size.Width / 2;
		centerY = size.Height / 2;
		diameter = size.Width > size.Height ? size.Height : size.Width;
		// The radius is half the shorter side less the sample width. A 400x300 size with a
		// 20-pixel sample gives radius 130; a 180-degree range then spans pi*130 ≈ 408 pixels,
		// about 2.27 pixels per degree.
		radius = diameter / 2f - defaultSize.Width;
		arcLength = (float)(rangeAngle / 180f * System.Math.PI * radius);
		arcPerDegree = arcLength / rangeAngle;
		circleText = text;
		// For a justified full circle, a string from ResourceStrings is appended to the trimmed
		// text before spacing.
		if (justify && rangeAngle == 360f)
		{
			circleText = circleText.Trim() + ResourceStrings.GetString(-684605980);
		}

		currentAngle = startAngle;
		charSize = System.Drawing.SizeF.Empty;
		previousSize = System.Drawing.SizeF.Empty;
		halfHeight = 0f;
		radians = 0d;
		offsetX = 0f;
		offsetY = 0f;
		// With no outline the width is treated as 1, so each character height still grows by 2,
		// and the glyph is stroked with a transparent pen.
		noOutline = outlineWidth == 0;
		if (noOutline)
		{
			outlineWidth = 1;
		}

		for (index = 0; index < circleText.Length; index++)
		{
			char character = circleText[index];
			charSize = MeasureTextBounds(character.ToString(), font, System.Drawing.PointF.Empty, format).Size;
			if (charSize.IsEmpty)
			{
				charSize = defaultSize;
			}

			charSize.Height += outlineWidth * 2;
			// The first character sits at startAngle. Each later one steps back by half the
			// previous plus half the current width (or height, in vertical layout) in degrees:
			// widths 10 and 12 at 2.27 pixels per degree step about 4.8 degrees. Justified text
			// steps rangeAngle/(n - 1) instead.
			if (previousSize != System.Drawing.SizeF.Empty)
			{
				if (justify)
				{
					currentAngle -= arcLength / arcPerDegree / (circleText.Length - 1);
				}
				else if (vertical)
				{
					currentAngle -= (charSize.Height + previousSize.Height) / 2f / arcPerDegree;
				}
				else
				{
					currentAngle -= (charSize.Width + previousSize.Width) / 2f / arcPerDegree;
				}
			}
			else
			{
				// halfHeight comes from the first character and centers every glyph vertically on
				// the circle.
				halfHeight = charSize.Height / 2f;
			}

			previousSize = charSize;
			radians = currentAngle / 180f * System.Math.PI;
			offsetX = (float)(System.Math.Cos(radians) * radius);
			// y is negated, so angles run counter-clockwise from the positive x axis; because the
			// angle decreases, text runs clockwise on screen.
			offsetY = (float)(-(System.Math.Sin(radians) * radius));
			// Transforms act on the glyph in reverse call order: it is centered on its own box,
			// rotated (tangent, radial in vertical layout, or upright when perpendicular), then
			// moved to its point on the circle.
			graphics.TranslateTransform(centerX + offsetX, centerY + offsetY);
			if (!perpendicular)
			{
				if (vertical)
				{
					graphics.RotateTransform(-currentAngle);
				}
				else
				{
					graphics.RotateTransform(-currentAngle + 90f);
				}
			}

			graphics.TranslateTransform(-(charSize.Width / 2f), -halfHeight);
			// The brush box covers the glyph's local box plus a pixel on each side, so gradient
			// fills restart for each character.
			brushRect = new System.Drawing.Rectangle(-1, -1, (int)System.Math.Ceiling(charSize.Width) + 2, (int)System.Math.Ceiling(charSize.Height) + 2);
			charPath = new System.Drawing.Drawing2D.GraphicsPath();
			try
			{
				charPath.AddString(circleText[index].ToString(), font.FontFamily, (int)font.Style, GetFontLineHeight(font), new System.Drawing.PointF(charSize.Width / 2f, charSize.Height / 2f), format);
				if (outlineWidth > 0)
				{
					if (noOutline)
					{
						graphics.DrawPath(System.Drawing.Pens.Transparent, charPath);
					}
					else
					{
						outlineBrush = outlineFill.CreateBrush(brushRect);
						try
						{
							outlinePen = new System.Drawing.Pen(outlineBrush, outlineWidth);
							try
							{
								outlinePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
								graphics.DrawPath(outlinePen, charPath);
							}
							finally
							{
								((System.IDisposable)outlinePen).Dispose();
							}
						}
						finally
						{
							if (outlineBrush != null)
							{
								((System.IDisposable)outlineBrush).Dispose();
							}
						}
					}
				}

				fillBrush = fill.CreateBrush(brushRect);
				try
				{
					graphics.FillPath(fillBrush, charPath);
				}
				finally
				{
					if (fillBrush != null)
					{
						((System.IDisposable)fillBrush).Dispose();
					}
				}
			}
			finally
			{
				((System.IDisposable)charPath).Dispose();
			}

			graphics.ResetTransform();
		}
	}

	/// <summary>
	/// Rounds all four corners; see AddRoundedBorderCorners.
	/// </summary>
	public static System.Drawing.Bitmap AddRoundedBorder(System.Drawing.Bitmap bitmap, int radius, System.Drawing.Color borderColor, float borderWidth)
	{
		return AddRoundedBorderCorners(bitmap, radius, borderColor, borderWidth, Neodynamic.WebControls.ImageDraw.Corners.All);
	}

	/// <summary>
	/// Rounds the chosen corners; radius 0 or less returns a clone. Without a border, the clone's
	/// alpha is replaced by a smoothed rounded mask, so the corners become transparent and the size
	/// is kept. With a border, the result grows by the truncated borderWidth on every side. The
	/// image is clipped to the rounded path there, and the path is stroked with a centered pen,
	/// half of which lies over the image edge.
	/// </summary>
	public static System.Drawing.Bitmap AddRoundedBorderCorners(System.Drawing.Bitmap bitmap, int radius, System.Drawing.Color borderColor, float borderWidth, Neodynamic.WebControls.ImageDraw.Corners corners)
	{
		if (radius <= 0)
		{
			return CloneBitmap(bitmap);
		}

		System.Drawing.Graphics graphics, maskGraphics;
		System.Drawing.Bitmap mask;
		System.Drawing.Drawing2D.GraphicsPath maskPath, borderPath;

		System.Drawing.Bitmap rounded, result;

		System.Drawing.Pen pen;
		if (borderWidth <= 0)
		{
			System.Drawing.Size size = bitmap.Size;
			mask = new System.Drawing.Bitmap(size.Width, size.Height);
			try
			{
				maskGraphics = System.Drawing.Graphics.FromImage(mask);
				try
				{
					maskGraphics.Clear(System.Drawing.Color.Transparent);
					maskGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

					// The rectangle is one pixel short on each axis, so the path's right and
					// bottom edges fall inside the bitmap.
					var rect = new System.Drawing.RectangleF(0, 0, size.Width - 1, size.Height - 1);
					var roundedRect = new Neodynamic.WebControls.ImageDraw.RoundedRectangle(rect.Location, rect.Size, radius);
					roundedRect.SetCorners(corners);
					maskPath = roundedRect.GetPath();
					try
					{
						maskGraphics.FillPath(System.Drawing.Brushes.Black, maskPath);
					}
					finally
					{
						if (maskPath != null)
						{
							((System.IDisposable)maskPath).Dispose();
						}
					}
				}
				finally
				{
					if (maskGraphics != null)
					{
						((System.IDisposable)maskGraphics).Dispose();
					}
				}

				rounded = CloneBitmap(bitmap);
				ApplyBitmapMask(rounded, mask, Neodynamic.WebControls.ImageDraw.BitmapMaskLocation.Custom, 0, 0);
				return rounded;
			}
			finally
			{
				((System.IDisposable)mask).Dispose();
			}
		}
		else
		{
			System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
			bounds.Inflate((int)borderWidth, (int)borderWidth);
			result = new System.Drawing.Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			graphics = System.Drawing.Graphics.FromImage(result);
			graphics.Clear(System.Drawing.Color.Transparent);
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

			var roundedRect = new Neodynamic.WebControls.ImageDraw.RoundedRectangle((float)(int)borderWidth, (float)(int)borderWidth, (float)bitmap.Width, (float)bitmap.Height, radius);
			roundedRect.SetCorners(corners);
			borderPath = roundedRect.GetPath();
			graphics.SetClip(borderPath);
			graphics.DrawImage(bitmap, new System.Drawing.Rectangle((int)borderWidth, (int)borderWidth, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
			graphics.ResetClip();
			if (borderWidth > 0)
			{
				pen = new System.Drawing.Pen(borderColor, borderWidth);
				graphics.DrawPath(pen, borderPath);
				pen.Dispose();
			}

			borderPath.Dispose();
			graphics.Dispose();
			return result;
		}
	}

	/// <summary>
	/// Surrounds the image with a margin of width pixels on a transparent canvas and strokes the
	/// canvas rectangle in the given dash style. Inset alignment keeps the stroke inside the
	/// rectangle instead of half outside the canvas. A non-positive width returns the same
	/// instance.
	/// </summary>
	public static System.Drawing.Bitmap AddDashedBorder(System.Drawing.Bitmap bitmap, System.Drawing.Brush brush, float width, System.Drawing.Drawing2D.DashStyle dashStyle)
	{
		if (width <= 0f)
		{
			return bitmap;
		}

		System.Drawing.Size size = new System.Drawing.Size(bitmap.Width + (int)(2f * width), bitmap.Height + (int)(2f * width));
		System.Drawing.Bitmap result = new System.Drawing.Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
		graphics.Clear(System.Drawing.Color.Transparent);
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		System.Drawing.Pen pen = new System.Drawing.Pen(brush, width);
		pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
		pen.DashStyle = dashStyle;
		graphics.DrawImage(bitmap, new System.Drawing.Rectangle((int)width, (int)width, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
		graphics.DrawRectangle(pen, 0, 0, result.Width, result.Height);
		graphics.Dispose();
		pen.Dispose();
		return result;
	}

	/// <summary>
	/// Builds a framed picture. The canvas is filled with matFill and the image is drawn inside the
	/// frame and mat plus one pixel. Short inner shadows are drawn just inside the image edge and
	/// just inside the mat's outer edge, then four frameFill strips cover the border. A 100x80
	/// image with frame 10 and mat 20 gives a 161x141 canvas with the image at (31, 31).
	/// </summary>
	public static System.Drawing.Bitmap AddTexturedFrame(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.Fill frameFill, int frameWidth, System.Drawing.Color outerShadowColor, Neodynamic.WebControls.ImageDraw.Fill matFill, int matWidth, System.Drawing.Color innerShadowColor)
	{
		System.Drawing.Graphics graphics;
		System.Drawing.Brush frameBrush, matBrush;

		System.Drawing.Bitmap result;
		System.Drawing.RectangleF bounds;

		System.Drawing.Rectangle imageRect;
		System.Drawing.Size size = new System.Drawing.Size(bitmap.Width + 2 * (frameWidth + matWidth) + 1, bitmap.Height + 2 * (frameWidth + matWidth) + 1);
		result = new System.Drawing.Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		graphics = System.Drawing.Graphics.FromImage(result);
		try
		{
			graphics.Clear(System.Drawing.Color.Transparent);
			bounds = new System.Drawing.RectangleF(System.Drawing.PointF.Empty, size);
			matBrush = matFill.CreateBrush(System.Drawing.Rectangle.Round(bounds));
			try
			{
				graphics.FillRectangle(matBrush, bounds);
			}
			finally
			{
				if (matBrush != null)
				{
					((System.IDisposable)matBrush).Dispose();
				}
			}

			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			imageRect = new System.Drawing.Rectangle(frameWidth + matWidth + 1, frameWidth + matWidth + 1, bitmap.Width, bitmap.Height);
			graphics.DrawImage(bitmap, imageRect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			DrawInnerShadow(graphics, imageRect, innerShadowColor, 3);
			imageRect.X -= matWidth;
			imageRect.Y -= matWidth;
			imageRect.Width += matWidth * 2;
			imageRect.Height += matWidth * 2;
			DrawInnerShadow(graphics, imageRect, outerShadowColor, 3);
			frameBrush = frameFill.CreateBrush(System.Drawing.Rectangle.Round(bounds));
			try
			{
				graphics.FillRectangle(frameBrush, new System.Drawing.RectangleF(0, 0, bounds.Width, frameWidth));
				graphics.FillRectangle(frameBrush, new System.Drawing.RectangleF(0, bounds.Bottom - frameWidth, bounds.Width, frameWidth));
				graphics.FillRectangle(frameBrush, new System.Drawing.RectangleF(0, 0, frameWidth, bounds.Height));
				graphics.FillRectangle(frameBrush, new System.Drawing.RectangleF(bounds.Right - frameWidth, 0, frameWidth, bounds.Height));
			}
			finally
			{
				if (frameBrush != null)
				{
					((System.IDisposable)frameBrush).Dispose();
				}
			}
		}
		finally
		{
			if (graphics != null)
			{
				((System.IDisposable)graphics).Dispose();
			}
		}

		return result;
	}

	/// <summary>
	/// Draws depth nested one-pixel outlines from rect's edge inward, with alpha 255 - 32 -
	/// i*(255/depth). For depth 3 the alphas are 223, 138 and 53, so the shadow is darkest at the
	/// edge. rect is a struct copy, so the caller's rectangle is unchanged.
	/// </summary>
	private static void DrawInnerShadow(System.Drawing.Graphics graphics, System.Drawing.Rectangle rect, System.Drawing.Color color, int depth)
	{
		System.Drawing.Point[] outline;

		int alpha = 0;
		System.Drawing.Pen pen;

		int step = 255 / depth;
		rect.Inflate(1, 1);
		for (int i = 0; i < depth; i++)
		{
			alpha = 255 - i * step - 32;
			if (alpha < 0)
			{
				alpha = 0;
			}

			rect.X += 1;
			rect.Y += 1;
			rect.Width -= 2;
			rect.Height -= 2;
			pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(alpha, color));
			try
			{
				// The fifth point ends one pixel above the start, so the outline closes past its
				// first corner.
				outline = new System.Drawing.Point[5]
				{
					new System.Drawing.Point(rect.X, rect.Y),
					new System.Drawing.Point(rect.Right, rect.Y),
					new System.Drawing.Point(rect.Right, rect.Bottom),
					new System.Drawing.Point(rect.X, rect.Bottom),
					new System.Drawing.Point(rect.X, rect.Y - 1),
				};
				graphics.DrawLines(pen, outline);
			}
			finally
			{
				((System.IDisposable)pen).Dispose();
			}
		}
	}

	/// <summary>
	/// Hatched background for ApplyBrushFill.
	/// </summary>
	public static System.Drawing.Bitmap ApplyHatchFill(System.Drawing.Bitmap bitmap, int width, int height, int scallopSize, int scallopDepth, Neodynamic.WebControls.ImageDraw.Padding padding, System.Drawing.Color imageBorderColor, System.Drawing.Drawing2D.HatchStyle hatchStyle, System.Drawing.Color foreColor, System.Drawing.Color backColor, System.Drawing.Color outlineColor)
	{
		var brush = new System.Drawing.Drawing2D.HatchBrush(hatchStyle, foreColor, backColor);
		return ApplyBrushFill(bitmap, width, height, scallopSize, scallopDepth, padding, imageBorderColor, brush, outlineColor);
	}

	/// <summary>
	/// Background tiled from the texture image.
	/// </summary>
	public static System.Drawing.Bitmap ApplyTextureFill(System.Drawing.Bitmap bitmap, int width, int height, int scallopSize, int scallopDepth, Neodynamic.WebControls.ImageDraw.Padding padding, System.Drawing.Color imageBorderColor, System.Drawing.Image texture, System.Drawing.Color outlineColor)
	{
		var brush = new System.Drawing.TextureBrush(texture);
		return ApplyBrushFill(bitmap, width, height, scallopSize, scallopDepth, padding, imageBorderColor, brush, outlineColor);
	}

	public static System.Drawing.Bitmap ApplyGradientFill(System.Drawing.Bitmap bitmap, int width, int height, int scallopSize, int scallopDepth, Neodynamic.WebControls.ImageDraw.Padding padding, System.Drawing.Color imageBorderColor, System.Drawing.Color color1, System.Drawing.Color color2, float angle, System.Drawing.Color outlineColor)
	{
		// The gradient spans the whole width x height at angle degrees.
		var brush = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, width, height), color1, color2, angle);
		return ApplyBrushFill(bitmap, width, height, scallopSize, scallopDepth, padding, imageBorderColor, brush, outlineColor);
	}

	public static System.Drawing.Bitmap ApplySolidFill(System.Drawing.Bitmap bitmap, int width, int height, int scallopSize, int scallopDepth, Neodynamic.WebControls.ImageDraw.Padding padding, System.Drawing.Color imageBorderColor, System.Drawing.Color color, System.Drawing.Color outlineColor)
	{
		var brush = new System.Drawing.SolidBrush(color);
		return ApplyBrushFill(bitmap, width, height, scallopSize, scallopDepth, padding, imageBorderColor, brush, outlineColor);
	}

	/// <summary>
	/// Draws a scalloped badge: a closed curve runs around the rectangle inset by 1 pixel, with a
	/// notch every step = scallopSize*4/3 pixels dipping scallopDepth inward. The shape is filled
	/// with brush and outlined with outlineColor. The image is drawn inside padding, clipped to the
	/// shape, with a 1-pixel border. Sizes and depths of 0 or less become 1.
	/// </summary>
	public static System.Drawing.Bitmap ApplyBrushFill(System.Drawing.Bitmap bitmap, int width, int height, int scallopSize, int scallopDepth, Neodynamic.WebControls.ImageDraw.Padding padding, System.Drawing.Color imageBorderColor, System.Drawing.Brush brush, System.Drawing.Color outlineColor)
	{
		scallopSize = scallopSize <= 0 ? 1 : scallopSize;
		scallopDepth = scallopDepth <= 0 ? 1 : scallopDepth;
		float size;
		int index;
		System.Drawing.PointF[] points;

		System.Drawing.Graphics graphics;

		float depth;
		System.Drawing.Drawing2D.GraphicsPath path;
		System.Drawing.Pen pen;
		int countX, countY;
		int imageWidth = width - (padding.Left + padding.Right);
		int imageHeight = height - (padding.Top + padding.Bottom);

		System.Drawing.Bitmap result;
		bool hasImage = imageWidth > 0 && imageHeight > 0;
		System.Drawing.Rectangle imageRect;
		var rect = new System.Drawing.RectangleF(1, 1, width - 2, height - 2);
		path = new System.Drawing.Drawing2D.GraphicsPath();
		size = scallopSize;
		depth = scallopDepth;
		// Width 202 gives a 200-pixel inner rectangle; scallopSize 30 gives a step of 40 and 5
		// notches across.
		float step = size + size / 3f;
		countX = (int)(rect.Width / step);
		countY = (int)(rect.Height / step);
		// Each notch takes six points, so 12*(countX + countY) covers all four sides exactly. They
		// run top left to right, right top to bottom, bottom right to left and left bottom to top.
		points = new System.Drawing.PointF[(countX + countY) * 12];
		index = 0;
		for (int i = 0; i < countX; i++)
		{
			float start = rect.Left + i * step;
			points[index++] = new System.Drawing.PointF(start, rect.Top);
			points[index++] = new System.Drawing.PointF(start + size / 6f, rect.Top);
			points[index++] = new System.Drawing.PointF(start + size / 2f, rect.Top + depth);
			points[index++] = new System.Drawing.PointF(start + 5f * size / 6f, rect.Top + depth);
			points[index++] = new System.Drawing.PointF(start + 7f * size / 6f, rect.Top);
			points[index++] = new System.Drawing.PointF(start + 4f * size / 3f, rect.Top);
		}

		for (int i = 0; i < countY; i++)
		{
			float start = rect.Top + i * step;
			points[index++] = new System.Drawing.PointF(rect.Right, start);
			points[index++] = new System.Drawing.PointF(rect.Right, start + size / 6f);
			points[index++] = new System.Drawing.PointF(rect.Right - depth, start + size / 2f);
			points[index++] = new System.Drawing.PointF(rect.Right - depth, start + 5f * size / 6f);
			points[index++] = new System.Drawing.PointF(rect.Right, start + 7f * size / 6f);
			points[index++] = new System.Drawing.PointF(rect.Right, start + 4f * size / 3f);
		}

		for (int i = 0; i < countX; i++)
		{
			float offset = i * step;
			points[index++] = new System.Drawing.PointF(rect.Right - offset, rect.Bottom);
			points[index++] = new System.Drawing.PointF(rect.Right - (offset + size / 6f), rect.Bottom);
			points[index++] = new System.Drawing.PointF(rect.Right - (offset + size / 2f), rect.Bottom - depth);
			points[index++] = new System.Drawing.PointF(rect.Right - (offset + 5f * size / 6f), rect.Bottom - depth);
			points[index++] = new System.Drawing.PointF(rect.Right - (offset + 7f * size / 6f), rect.Bottom);
			points[index++] = new System.Drawing.PointF(rect.Right - (offset + 4f * size / 3f), rect.Bottom);
		}

		for (int i = 0; i < countY; i++)
		{
			float offset = i * step;
			points[index++] = new System.Drawing.PointF(rect.Left, rect.Bottom - offset);
			points[index++] = new System.Drawing.PointF(rect.Left, rect.Bottom - (offset + size / 6f));
			points[index++] = new System.Drawing.PointF(rect.Left + depth, rect.Bottom - (offset + size / 2f));
			points[index++] = new System.Drawing.PointF(rect.Left + depth, rect.Bottom - (offset + 5f * size / 6f));
			points[index++] = new System.Drawing.PointF(rect.Left, rect.Bottom - (offset + 7f * size / 6f));
			points[index++] = new System.Drawing.PointF(rect.Left, rect.Bottom - (offset + 4f * size / 3f));
		}

		// AddCurve smooths through the points, turning each notch into a rounded dip;
		// CloseAllFigures joins the last point back to the first.
		path.AddCurve(points);
		path.CloseAllFigures();

		result = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		graphics = System.Drawing.Graphics.FromImage(result);
		graphics.Clear(System.Drawing.Color.Transparent);
		graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

		graphics.FillPath(brush, path);
		pen = new System.Drawing.Pen(outlineColor);
		graphics.DrawPath(pen, path);
		if (hasImage)
		{
			graphics.SetClip(path);

			imageRect = new System.Drawing.Rectangle(padding.Left, padding.Top, imageWidth, imageHeight);
			graphics.DrawImage(bitmap, imageRect, 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
			pen = new System.Drawing.Pen(imageBorderColor);
			graphics.DrawRectangle(pen, imageRect);
			graphics.ResetClip();
		}

		path.Dispose();
		pen.Dispose();
		graphics.Dispose();
		return result;
	}

	/// <summary>
	/// Returns a flipped clone: mirrored left to right when horizontal, upside down otherwise,
	/// since Rotate180FlipX is a vertical flip.
	/// </summary>
	public static System.Drawing.Bitmap FlipImage(System.Drawing.Bitmap bitmap, bool horizontal)
	{
		System.Drawing.Bitmap result = CloneBitmap(bitmap);
		if (horizontal)
		{
			result.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
		}
		else
		{
			result.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
		}

		return result;
	}

	/// <summary>
	/// Bell-shaped weight 1.5^(-(d*d)/radius) for a sample d away from center: with radius 4,
	/// offsets 0, 2 and 4 weigh 1, 0.67 and 0.20. Radius 0 gives weight 1.
	/// </summary>
	private static float GaussianWeight(float position, float center, float radius)
	{
		if (radius == 0)
		{
			return 1f;
		}

		double exponent = -(1 / radius) * ((center - position) * (center - position));
		return (float)System.Math.Pow(1.5, exponent);
	}

	/// <summary>
	/// Overwrites R, G and B of every pixel with color and keeps alpha; color's own alpha is not
	/// used.
	/// </summary>
	public static void FillRgbChannels(System.Drawing.Bitmap bitmap, System.Drawing.Color color)
	{
		int x, y;
		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		ChannelData channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels);
		int width = bitmap.Width;
		int height = bitmap.Height;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				channels.Red()[x, y] = color.R;
				channels.Green()[x, y] = color.G;
				channels.Blue()[x, y] = color.B;
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Blurs colors and alpha together; Color.Transparent means the blurred colors are kept.
	/// </summary>
	public static void ApplyGaussianBlur(System.Drawing.Bitmap bitmap, int radiusX, int radiusY)
	{
		ApplyGaussianBlurWithColor(bitmap, radiusX, radiusY, System.Drawing.Color.Transparent);
	}

	/// <summary>
	/// Separable blur: a horizontal pass with 2*radiusX + 1 taps into byte arrays, then a vertical
	/// pass with 2*radiusY + 1 taps back into the channels. Colors are premultiplied by alpha
	/// before each pass and alpha is blurred alongside, so fully transparent pixels add no color.
	/// Each pixel is divided by the sum of the weights actually used, so edges where taps fall
	/// outside the image do not darken.
	/// </summary>
	public static void ApplyGaussianBlurWithColor(System.Drawing.Bitmap bitmap, int radiusX, int radiusY, System.Drawing.Color color)
	{
		ChannelData channels;
		int row, column;

		float weightSum;
		float[] kernel;
		int width, height, y, x, k, sourceIndex;

		byte[,] blurredAlpha;

		float sumRed, sumGreen, sumBlue, sumAlpha;
		float[,] red, green, blue;
		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		width = bitmap.Width;
		height = bitmap.Height;
		int kernelWidth = radiusX * 2 + 1;
		int kernelHeight = radiusY * 2 + 1;

		kernel = new float[kernelWidth];
		byte[,] blurredRed, blurredGreen, blurredBlue;
		for (k = 0; k < kernelWidth; k++)
		{
			float weight = GaussianWeight(-radiusX + k, 0, radiusX);
			kernel[k] = weight;
		}

		red = new float[width, height];
		green = new float[width, height];
		blue = new float[width, height];

		// get the rgb components and premultiply the alpha
		channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels);
		for (y = 0; y < height; y++)
		{
			for (x = 0; x < width; x++)
			{
				red[x, y] = channels.Red()[x, y] * channels.Alpha()[x, y] / 255f;
				green[x, y] = channels.Green()[x, y] * channels.Alpha()[x, y] / 255f;
				blue[x, y] = channels.Blue()[x, y] * channels.Alpha()[x, y] / 255f;
			}
		}

		// storage arrays
		blurredRed = new byte[width, height];
		blurredGreen = new byte[width, height];
		blurredBlue = new byte[width, height];
		blurredAlpha = new byte[width, height];

		// ** horizontal pass **
		for (row = 0; row < height; row++)
		{
			for (x = 0; x < width; x++)
			{
				sumRed = 0f;
				sumGreen = 0f;
				sumBlue = 0f;
				sumAlpha = 0f; // alpha.. use to match transparency
				weightSum = 0f;
				for (k = 0; k < kernelWidth; k++)
				{
					// When the window starts before column 0, k jumps to the tap that lands on
					// column 0, so missing samples are dropped rather than clamped. Past the right
					// edge the loop stops. At x = 0 with radius 2, columns 0, 1 and 2 use
					// kernel[2..4].
					sourceIndex = x - radiusX + k;
					if (sourceIndex < 0)
					{
						k += -sourceIndex;
						sourceIndex = 0;
					}

					if (sourceIndex > width - 1)
					{
						break;
					}

					sumRed += red[sourceIndex, row] * kernel[k];
					sumGreen += green[sourceIndex, row] * kernel[k];
					sumBlue += blue[sourceIndex, row] * kernel[k];
					sumAlpha += channels.Alpha()[sourceIndex, row] * kernel[k];
					weightSum += kernel[k];
				}

				// get the average and move on to next set of pixels
				sumRed /= weightSum;
				sumGreen /= weightSum;
				sumBlue /= weightSum;
				sumAlpha /= weightSum;

				blurredAlpha[x, row] = (byte)System.Math.Round(sumAlpha);
				// The test is Color equality, so a zero-alpha color not obtained from
				// Color.Transparent still counts as a fill color and replaces the RGB.
				if (color != System.Drawing.Color.Transparent)
				{
					blurredRed[x, row] = color.R;
					blurredGreen[x, row] = color.G;
					blurredBlue[x, row] = color.B;
				}
				else
				{
					blurredRed[x, row] = (byte)System.Math.Round(sumRed);
					blurredGreen[x, row] = (byte)System.Math.Round(sumGreen);
					blurredBlue[x, row] = (byte)System.Math.Round(sumBlue);
				}
			}
		}

		// pixels have to be premultiplied again
		for (y = 0; y < height; y++)
		{
			for (x = 0; x < width; x++)
			{
				red[x, y] = blurredRed[x, y] * blurredAlpha[x, y] / 255f;
				green[x, y] = blurredGreen[x, y] * blurredAlpha[x, y] / 255f;
				blue[x, y] = blurredBlue[x, y] * blurredAlpha[x, y] / 255f;
			}
		}

		// Rebuilt because radiusY may differ from radiusX.
		kernel = new float[kernelHeight];
		for (k = 0; k < kernelHeight; k++)
		{
			float weight = GaussianWeight(-radiusY + k, 0, radiusY);
			kernel[k] = weight;
		}

		// ** vertical pass **
		for (column = 0; column < width; column++)
		{
			for (y = 0; y < height; y++)
			{
				sumRed = 0f;
				sumGreen = 0f;
				sumBlue = 0f;
				sumAlpha = 0f;
				weightSum = 0f;
				for (k = 0; k < kernelHeight; k++)
				{
					sourceIndex = y - radiusY + k;
					if (sourceIndex < 0)
					{
						k += -sourceIndex;
						sourceIndex = 0;
					}

					if (sourceIndex > height - 1)
					{
						break;
					}

					sumRed += red[column, sourceIndex] * kernel[k];
					sumGreen += green[column, sourceIndex] * kernel[k];
					sumBlue += blue[column, sourceIndex] * kernel[k];
					sumAlpha += blurredAlpha[column, sourceIndex] * kernel[k];
					weightSum += kernel[k];
				}

				sumRed /= weightSum;
				sumGreen /= weightSum;
				sumBlue /= weightSum;
				sumAlpha /= weightSum;

				channels.Alpha()[column, y] = (byte)System.Math.Round(sumAlpha);
				if (color != System.Drawing.Color.Transparent)
				{
					channels.Red()[column, y] = color.R;
					channels.Green()[column, y] = color.G;
					channels.Blue()[column, y] = color.B;
				}
				else
				{
					channels.Red()[column, y] = (byte)System.Math.Round(sumRed);
					channels.Green()[column, y] = (byte)System.Math.Round(sumGreen);
					channels.Blue()[column, y] = (byte)System.Math.Round(sumBlue);
				}
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Returns a new bitmap trimmed to the box from GetContentBounds, whose right and bottom are
	/// inclusive, hence the +1. When the box has no width or height, as with content one pixel
	/// wide, or when anything throws, a full clone is returned.
	/// </summary>
	public static System.Drawing.Bitmap CropToContent(System.Drawing.Bitmap bitmap)
	{
		try
		{
			int[] bounds = GetContentBounds(bitmap);

			int width = bounds[2] - bounds[0];
			int height = bounds[3] - bounds[1];
			if (width > 0 && height > 0)
			{
				System.Drawing.Rectangle area = new System.Drawing.Rectangle(bounds[0], bounds[1], width + 1, height + 1);
				return CropToRectangle(bitmap, area);
			}
		}
		catch
		{
		}

		return CloneBitmap(bitmap);
	}

	/// <summary>
	/// Finds the visible-content box from the alpha channel and returns {left, top, right, bottom}
	/// with right and bottom inclusive. The bitmap is unlocked right after reading, because only
	/// the copied alpha is used. A side with no pixel found keeps its default: 0 for left and top,
	/// width and height for right and bottom.
	/// </summary>
	public static int[] GetContentBounds(System.Drawing.Bitmap bitmap)
	{
		int right, bottom, width, height, column, row;
		ChannelData channels;
		bool foundLeft, foundRight, foundTop, foundBottom;
		int inner;

		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);

		channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		PixelHelper.UnlockBitmap(bitmap, data);
		width = bitmap.Width;
		height = bitmap.Height;
		int left = 0;
		int rightEdge = width;
		int top = 0;
		int bottomEdge = height;
		foundLeft = false;
		foundRight = false;
		foundTop = false;
		foundBottom = false;
		right = width - 1;
		bottom = height - 1;
		// Scans columns from the left, each top to bottom, for the first non-transparent pixel.
		// The same iterations scan columns from the right, each bottom to top, for the last one,
		// and the loop stops once both are found.
		for (column = 0; column < width; column++)
		{
			for (inner = 0; inner < height; inner++)
			{
				if (!foundLeft && channels.Alpha()[column, inner] != 0)
				{
					left = column;
					foundLeft = true;
				}

				if (!foundRight && channels.Alpha()[right, bottom] != 0)
				{
					rightEdge = right;
					foundRight = true;
				}

				if (foundLeft && foundRight)
				{
					break;
				}

				bottom -= 1;
			}

			if (foundLeft && foundRight)
			{
				break;
			}

			bottom = height - 1;
			right -= 1;
		}

		right = width - 1;
		bottom = height - 1;
		// Same two-ended scan by rows: from the top, each row left to right, and from the bottom,
		// each row right to left.
		for (row = 0; row < height; row++)
		{
			for (inner = 0; inner < width; inner++)
			{
				if (!foundTop && channels.Alpha()[inner, row] != 0)
				{
					top = row;
					foundTop = true;
				}

				if (!foundBottom && channels.Alpha()[right, bottom] != 0)
				{
					bottomEdge = bottom;
					foundBottom = true;
				}

				if (foundTop && foundBottom)
				{
					break;
				}

				right -= 1;
			}

			if (foundTop && foundBottom)
			{
				break;
			}

			right = width - 1;
			bottom -= 1;
		}

		return new int[4]
		{
			left,
			top,
			rightEdge,
			bottomEdge
		};
	}

	/// <summary>
	/// Applies hue, saturation and brightness in one draw by multiplying their matrices. Colors are
	/// row vectors on the left, so hue acts first, then saturation, then brightness. A value
	/// outside its range (hue ±180, the others ±100) is treated as 0, and when all three are 0 the
	/// bitmap is not touched. The hue matrix is prepared under hueMatrixLock as in
	/// ApplyHueRotation.
	/// </summary>
	public static void ApplyColorAdjustments(System.Drawing.Bitmap bitmap, float hue, int saturation, int brightness)
	{
		float hueAngle = 0f;
		if (hue >= -180 && hue <= 180)
		{
			hueAngle = hue;
		}

		int saturationValue = 0;
		if (saturation >= -100 && saturation <= 100)
		{
			saturationValue = saturation;
		}

		int brightnessValue = 0;
		if (brightness >= -100 && brightness <= 100)
		{
			brightnessValue = brightness;
		}

		if (hueAngle == 0 && saturationValue == 0 && brightnessValue == 0)
		{
			return;
		}

		float[][] hueValues;
		lock (hueMatrixLock)
		{
			PrepareHueMatrix(hueAngle);
			hueValues = hueMatrix;
		}

		float[][] saturationValues = SaturationMatrix(saturationValue);
		float[][] brightnessValues = BrightnessMatrix(brightnessValue);
		ApplyColorMatrix(bitmap, MultiplyMatrices(MultiplyMatrices(hueValues, saturationValues), brightnessValues));
	}

	/// <summary>
	/// Full 5x5 product left*right into a new array. Unlike MultiplyMatrix it fills column 4 as
	/// well and leaves both inputs unchanged.
	/// </summary>
	private static float[][] MultiplyMatrices(float[][] left, float[][] right)
	{
		float[][] result = IdentityMatrix();
		for (int column = 0; column < 5; column++)
		{
			for (int row = 0; row < 5; row++)
			{
				result[row][column] = left[row][0] * right[0][column] + left[row][1] * right[1][column] + left[row][2] * right[2][column] + left[row][3] * right[3][column] + left[row][4] * right[4][column];
			}
		}

		return result;
	}

	/// <summary>
	/// Skews by mapping the corners, in the order top-left, top-right, bottom-right, bottom-left,
	/// to a quadrilateral through QuadTransform, which returns the new bitmap. Angle 0 returns the
	/// same instance. Example: 100x80, Vertical, Plain, 30 degrees, no scaling gives shift 40 and
	/// corners (0, 0), (100, 0), (140, 80), (40, 80).
	/// </summary>
	internal static System.Drawing.Bitmap SkewImage(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.SkewType type, Neodynamic.WebControls.ImageDraw.SkewOrientation orientation, double angle, bool scaleToAngle, bool highQuality)
	{
		if (angle == 0d)
		{
			return bitmap;
		}

		int width = bitmap.Width;
		int height = bitmap.Height;
		float shift = 0f;
		float extent = 0f;
		double absoluteAngle = angle < 0 ? -angle : angle;
		double radians = System.Math.PI * absoluteAngle / 180d;
		// Vertical moves the bottom edge sideways by sin*height and, with scaleToAngle, sets the
		// height to cos*height. Horizontal moves the right edge up or down by sin*width and, with
		// scaleToAngle, sets the width to cos*width.
		if (orientation == Neodynamic.WebControls.ImageDraw.SkewOrientation.Vertical)
		{
			shift = (float)System.Math.Sin(radians) * height;
			extent = (float)System.Math.Cos(radians) * height;
		}
		else
		{
			extent = (float)System.Math.Sin(radians) * width;
			shift = (float)System.Math.Cos(radians) * width;
		}

		float x1 = 0f;
		float y1 = 0f;
		float x2 = 0f;
		float y2 = 0f;
		float x3 = 0f;
		float y3 = 0f;
		float x4 = 0f;
		float y4 = 0f;
		if (orientation == Neodynamic.WebControls.ImageDraw.SkewOrientation.Vertical)
		{
			if (scaleToAngle)
			{
				y3 = extent;
				y4 = extent;
			}
			else
			{
				y3 = height;
				y4 = height;
			}

			if (type == Neodynamic.WebControls.ImageDraw.SkewType.Plain)
			{
				x2 = width;
				if (angle < 0)
				{
					x3 = width - shift;
					x4 = -shift;
				}
				else
				{
					x3 = width + shift;
					x4 = shift;
				}
			}
			else
			{
				// For non-Plain types one edge is also pulled in by the shift, so the result
				// narrows at one end instead of staying a parallelogram.
				x3 = width - shift;
				if (angle < 0)
				{
					x2 = width - shift * 2;
					x4 = -shift;
				}
				else
				{
					x2 = width;
					x4 = shift;
				}
			}
		}
		else
		{
			if (scaleToAngle)
			{
				x2 = shift;
				x3 = shift;
			}
			else
			{
				x2 = width;
				x3 = width;
			}

			if (type == Neodynamic.WebControls.ImageDraw.SkewType.Plain)
			{
				y4 = height;
				if (angle < 0)
				{
					y2 = extent;
					y3 = height + extent;
				}
				else
				{
					y2 = -extent;
					y3 = height - extent;
				}
			}
			else if (angle < 0)
			{
				y2 = extent;
				y3 = height - extent;
				y4 = height;
			}
			else
			{
				y2 = -extent;
				y3 = height - extent;
				y4 = height - extent * 2;
			}
		}

		var transform = new QuadTransform(x1, y1, x2, y2, x3, y3, x4, y4);
		return transform.Apply(bitmap, highQuality);
	}

	/// <summary>
	/// Returns a blurred clone; blur outside 1..100 is replaced by 1.
	/// </summary>
	internal static System.Drawing.Bitmap CreateShadowCopy(System.Drawing.Bitmap bitmap, int blur)
	{
		int radius = blur;
		if (blur < 1 || blur > 100)
		{
			radius = 1;
		}

		System.Drawing.Bitmap copy = bitmap.Clone() as System.Drawing.Bitmap;
		ApplyGaussianBlur(copy, radius, radius);
		return copy;
	}

	/// <summary>
	/// Tilts the image in 3D. The corners of a square spanning -1..1 are rotated by angleX about
	/// the vertical axis and angleY about the horizontal axis, then divided by depth plus the eye
	/// distance. They are scaled by three quarters of the image size around its center and passed
	/// to QuadTransform. Null gives null, 0 and 0 give an unchanged clone, and ±180 on one axis
	/// with 0 on the other give a plain flip.
	/// </summary>
	internal static System.Drawing.Bitmap RotateByAngles(System.Drawing.Bitmap bitmap, int angleX, int angleY, bool highQuality)
	{
		if (bitmap == null)
		{
			return null;
		}

		System.Drawing.Point[] projected;

		System.Drawing.Point[] corners;
		System.Drawing.Bitmap copy = bitmap.Clone() as System.Drawing.Bitmap;
		if (angleX == 0 && angleY == 0)
		{
			return copy;
		}

		if (angleX == -180 || angleX == 180)
		{
			if (angleY == 0)
			{
				copy.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
				return copy;
			}
		}

		if (angleY == -180 || angleY == 180)
		{
			if (angleX == 0)
			{
				copy.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
				return copy;
			}
		}

		// Other out-of-range angles are clamped to ±180.
		if (angleX > 180)
		{
			angleX = 180;
		}

		if (angleX < -180)
		{
			angleX = -180;
		}

		if (angleY > 180)
		{
			angleY = 180;
		}

		if (angleY < -180)
		{
			angleY = -180;
		}

		int i;
		float eyeDistance;
		int cornerX, cornerY;
		float projectedX, projectedY, depth;
		int width = bitmap.Width;
		int height = bitmap.Height;
		// 3 is the distance between the image and the users eyes
		eyeDistance = 3;
		// Keeps every denominator positive: |depth| never exceeds √2, so depth + 3 + 1.5 stays at
		// least about 3.09.
		float depthOffset = 1.5f;
		corners = new System.Drawing.Point[4]
		{
			new System.Drawing.Point(-1, 1),
			new System.Drawing.Point(1, 1),
			new System.Drawing.Point(1, -1),
			new System.Drawing.Point(-1, -1),
		};
		// Convert the degrees to radians
		double radiansX = System.Math.PI * angleX / 180;
		double radiansY = System.Math.PI * angleY / 180;
		float sinX, cosY, sinY;
		float cosX = (float)System.Math.Cos(radiansX);
		sinX = (float)System.Math.Sin(radiansX);
		cosY = (float)System.Math.Cos(radiansY);
		sinY = (float)System.Math.Sin(radiansY);
		float sinXcosY = sinX * cosY;
		float sinXsinY = sinX * sinY;
		projected = new System.Drawing.Point[corners.Length];
		// this will scale up the image instead of scaling it down
		int scaleX = width * 3 / 4;
		int scaleY = height * 3 / 4;
		cornerX = 0;
		cornerY = 0;
		depth = 0f;
		for (i = 0; i < corners.Length; i++)
		{
			cornerX = corners[i].X;
			cornerY = corners[i].Y;
			projectedX = cosX * cornerX;
			projectedY = -sinXsinY * cornerX + cosY * cornerY;
			depth = -sinXcosY * cornerX - sinY * cornerY;
			// With angleX 30, the right corners sit at depth -0.5 and the left ones at +0.5, so
			// the right edge scales by 3/4 and the left by 3/5 and the right edge appears nearer.
			projectedX = projectedX * eyeDistance / (depth + eyeDistance + depthOffset);
			projectedY = projectedY * eyeDistance / (depth + eyeDistance + depthOffset);
			// Adding 0.5 before the int cast rounds positive coordinates to nearest; negative ones
			// truncate toward zero.
			projected[i] = new System.Drawing.Point((int)(width / 2 + scaleX * projectedX + 0.5), (int)(height / 2 - scaleY * projectedY + 0.5));
		}

		var transform = new QuadTransform(projected[0].X, projected[0].Y, projected[1].X, projected[1].Y, projected[2].X, projected[2].Y, projected[3].X, projected[3].Y);

		return transform.Apply(copy, highQuality);
	}

	/// <summary>
	/// Maps an orientation and an angle in 1..90 onto RotateByAngles. LeftToRight and RightToLeft
	/// use +angle and -angle about the vertical axis; BottomToTop and TopToBottom use them about
	/// the horizontal axis. Angles outside 1..90 return an untouched clone.
	/// </summary>
	internal static System.Drawing.Bitmap ApplyPerspective(System.Drawing.Bitmap bitmap, Neodynamic.WebControls.ImageDraw.PerspectiveOrientation orientation, int angle, bool highQuality)
	{
		if (angle <= 0 || angle > 90)
		{
			return bitmap.Clone() as System.Drawing.Bitmap;
		}

		int angleX = 0;
		int angleY = 0;
		if (orientation == Neodynamic.WebControls.ImageDraw.PerspectiveOrientation.LeftToRight)
		{
			angleX = angle;
		}
		else if (orientation == Neodynamic.WebControls.ImageDraw.PerspectiveOrientation.RightToLeft)
		{
			angleX = -angle;
		}
		else if (orientation == Neodynamic.WebControls.ImageDraw.PerspectiveOrientation.BottomToTop)
		{
			angleY = angle;
		}
		else if (orientation == Neodynamic.WebControls.ImageDraw.PerspectiveOrientation.TopToBottom)
		{
			angleY = -angle;
		}

		return RotateByAngles(bitmap, angleX, angleY, highQuality);
	}

	/// <summary>
	/// Maps the bitmap's corners to the four points, given as top-left, top-right, bottom-right,
	/// bottom-left.
	/// </summary>
	internal static System.Drawing.Bitmap ApplyPerspectiveQuad(System.Drawing.Bitmap bitmap, System.Drawing.PointF topLeft, System.Drawing.PointF topRight, System.Drawing.PointF bottomRight, System.Drawing.PointF bottomLeft, bool highQuality)
	{
		var transform = new QuadTransform(topLeft.X, topLeft.Y, topRight.X, topRight.Y, bottomRight.X, bottomRight.Y, bottomLeft.X, bottomLeft.Y);
		return transform.Apply(bitmap, highQuality);
	}

	/// <summary>
	/// Selects page frameIndex of a multi-page image and renders it into a new bitmap sized for 96
	/// DPI, resampled with ResampleWithTiling, then copies the image's metadata. A 300-pixel-wide
	/// page becomes 96 pixels at 300 DPI and 400 at 72 DPI. An index out of range, or any error,
	/// returns null. The selected frame stays active on the image afterwards.
	/// </summary>
	internal static System.Drawing.Bitmap GetFrameAsBitmap(System.Drawing.Image image, int frameIndex)
	{
		try
		{
			int frameCount = image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
			if (frameIndex >= 0 && frameIndex < frameCount)
			{
				image.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, frameIndex);

				int width = (int)System.Math.Ceiling(image.Width / image.HorizontalResolution * 96f);
				int height = (int)System.Math.Ceiling(image.Height / image.VerticalResolution * 96f);

				var frame = new System.Drawing.Bitmap(width, height);

				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(frame);
				try
				{
					graphics.Clear(System.Drawing.Color.Transparent);
					System.Drawing.Bitmap resampled = ResampleWithTiling(image, width, height, System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic);
					try
					{
						DrawOnGraphics(resampled, graphics);
					}
					finally
					{
						if (resampled != null)
						{
							((System.IDisposable)resampled).Dispose();
						}
					}
				}
				finally
				{
					if (graphics != null)
					{
						((System.IDisposable)graphics).Dispose();
					}
				}

				CopyPropertyItems(frame, GetPropertyItemsSafe(image));
				return frame;
			}

			return null;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Page count, or 0 if the call throws.
	/// </summary>
	internal static int GetFrameCountSafe(System.Drawing.Image image)
	{
		try
		{
			return image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
		}
		catch
		{
			return 0;
		}
	}

	/// <summary>
	/// Metadata items, or null if reading them throws.
	/// </summary>
	internal static System.Drawing.Imaging.PropertyItem[] GetPropertyItemsSafe(System.Drawing.Image image)
	{
		try
		{
			return image.PropertyItems;
		}
		catch
		{
		}

		return null;
	}

	/// <summary>
	/// Sets each item on the target and skips any it rejects; a null or empty list does nothing.
	/// </summary>
	internal static void CopyPropertyItems(System.Drawing.Image image, System.Drawing.Imaging.PropertyItem[] items)
	{
		if (items == null || items.Length == 0)
		{
			return;
		}

		try
		{
			foreach (System.Drawing.Imaging.PropertyItem item in items)
			{
				try
				{
					image.SetPropertyItem(item);
				}
				catch
				{
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Replaces each pixel's color with the color at (x + dx, y + dy) from offsets, keeping alpha.
	/// Reads and writes share one array, scanned column by column, so with non-negative offsets
	/// every read still sees an original color. offsets must have an entry per pixel that keeps the
	/// sample inside the image.
	/// </summary>
	private static void ApplyDisplacement(System.Drawing.Bitmap bitmap, System.Drawing.Point[,] offsets)
	{
		if (bitmap == null)
		{
			return;
		}

		int x, y;
		ChannelData channels;
		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels);
		int offsetX, offsetY;
		int width = bitmap.Width;
		int height = bitmap.Height;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				offsetX = offsets[x, y].X;
				offsetY = offsets[x, y].Y;
				channels.Red()[x, y] = channels.Red()[x + offsetX, y + offsetY];
				channels.Green()[x, y] = channels.Green()[x + offsetX, y + offsetY];
				channels.Blue()[x, y] = channels.Blue()[x + offsetX, y + offsetY];
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels);
		PixelHelper.UnlockBitmap(bitmap, data);
	}

	/// <summary>
	/// Builds offsets of amplitude - (x mod amplitude) columns and the same rule for rows. With
	/// amplitude 4, columns 0 to 3 all read column 4 and columns 4 to 7 read column 8, giving
	/// blocks that repeat one column's and one row's colors. An offset that would leave the image
	/// becomes 0. amplitude must be non-zero, because x % 0 throws DivideByZeroException.
	/// </summary>
	public static void CreateWaveDisplacement(System.Drawing.Bitmap bitmap, int amplitude)
	{
		if (bitmap == null)
		{
			return;
		}

		int x, y;
		System.Drawing.Point[,] offsets;
		int width = bitmap.Width;
		int height = bitmap.Height;
		offsets = new System.Drawing.Point[width, height];
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				int offsetX = amplitude - x % amplitude;
				if (x + offsetX > 0 && x + offsetX < width)
				{
					offsets[x, y].X = offsetX;
				}
				else
				{
					offsets[x, y].X = 0;
				}

				int offsetY = amplitude - y % amplitude;
				if (y + offsetY > 0 && y + offsetY < height)
				{
					offsets[x, y].Y = offsetY;
				}
				else
				{
					offsets[x, y].Y = 0;
				}
			}
		}

		ApplyDisplacement(bitmap, offsets);
	}

	/// <summary>
	/// Returns the input when it is null or transparency is 100 or more. Otherwise it builds a
	/// displaced clone and, for transparency 0, returns that clone directly. For any other value
	/// the clone's alpha is set to 255 minus 255*transparency/100 rounded up (40 gives 153), and
	/// the clone is drawn over a second clone of the original, which is returned.
	/// </summary>
	public static System.Drawing.Bitmap ApplyDisplacedBlend(System.Drawing.Bitmap bitmap, int amplitude, int transparency)
	{
		System.Drawing.Bitmap displaced;

		System.Drawing.Graphics graphics;

		System.Drawing.Bitmap result, toDispose;
		if (bitmap != null && transparency < 100)
		{
			displaced = CloneBitmap(bitmap);
			CreateWaveDisplacement(displaced, amplitude);
			if (transparency == 0)
			{
				return displaced;
			}

			toDispose = displaced;
			try
			{
				byte alpha = (byte)(255d - System.Math.Ceiling(255d * transparency / 100d));
				SetAlphaChannel(displaced, alpha);
				result = CloneBitmap(bitmap);
				graphics = System.Drawing.Graphics.FromImage(result);
				try
				{
					DrawOnGraphics(displaced, graphics);
				}
				finally
				{
					if (graphics != null)
					{
						((System.IDisposable)graphics).Dispose();
					}
				}
			}
			finally
			{
				if (toDispose != null)
				{
					((System.IDisposable)toDispose).Dispose();
				}
			}

			return result;
		}

		return bitmap;
	}

	/// <summary>
	/// Same focal pattern as ApplyFocalFade, with the block displacement as the effect: without
	/// invert everything outside the mask is displaced, and with invert only the masked region is.
	/// In the invert case displacement follows masking, so the masked alpha moves with the block
	/// pattern only in color, since displacement keeps alpha.
	/// </summary>
	public static void ApplyFocalFadeWithWave(System.Drawing.Bitmap bitmap, int amplitude, Neodynamic.WebControls.ImageDraw.FocalShape shape, Neodynamic.WebControls.ImageDraw.FocalSizing sizing, Neodynamic.WebControls.ImageDraw.FocalLocation location, int x, int y, Neodynamic.WebControls.ImageDraw.Fill fill, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage, bool invert)
	{
		using (System.Drawing.Bitmap focus = CloneBitmap(bitmap))
		{
			if (!invert)
			{
				CreateWaveDisplacement(bitmap, amplitude);
			}

			using (System.Drawing.Bitmap mask = CreateFadeMask(bitmap, (Neodynamic.WebControls.ImageDraw.FadeShape)shape, (Neodynamic.WebControls.ImageDraw.FadeSizing)sizing, (Neodynamic.WebControls.ImageDraw.FadeLocation)location, x, y, fill, width, height, pathPoints, starPoints, polygonSides, roundness, innerRadiusPercentage))
			{
				ApplyMaskMultiply(focus, mask);
				if (invert)
				{
					CreateWaveDisplacement(focus, amplitude);
				}
			}

			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				DrawOnGraphics(focus, graphics);
			}
		}
	}

	/// <summary>
	/// Same focal pattern with a Gaussian blur; blur outside 1..100 becomes 1. With invert, the
	/// clone is blurred before masking, so the mask's edge is kept as drawn rather than blurred.
	/// </summary>
	public static void ApplyFocalFadeAnchored(System.Drawing.Bitmap bitmap, int blur, Neodynamic.WebControls.ImageDraw.FocalShape shape, Neodynamic.WebControls.ImageDraw.FocalSizing sizing, Neodynamic.WebControls.ImageDraw.FocalLocation location, int x, int y, Neodynamic.WebControls.ImageDraw.Fill fill, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage, bool invert)
	{
		int radius = blur;
		if (blur < 1 || blur > 100)
		{
			radius = 1;
		}

		using (System.Drawing.Bitmap focus = CloneBitmap(bitmap))
		{
			if (!invert)
			{
				ApplyGaussianBlur(bitmap, radius, radius);
			}

			using (System.Drawing.Bitmap mask = CreateFadeMask(bitmap, (Neodynamic.WebControls.ImageDraw.FadeShape)shape, (Neodynamic.WebControls.ImageDraw.FadeSizing)sizing, (Neodynamic.WebControls.ImageDraw.FadeLocation)location, x, y, fill, width, height, pathPoints, starPoints, polygonSides, roundness, innerRadiusPercentage))
			{
				if (invert)
				{
					ApplyGaussianBlur(focus, radius, radius);
				}

				ApplyMaskMultiply(focus, mask);
			}

			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				DrawOnGraphics(focus, graphics);
			}
		}
	}

	/// <summary>
	/// Same focal pattern with ApplyTintColor. With invert, the clone is tinted before masking, so
	/// the mask then scales the tinted alpha.
	/// </summary>
	public static void ApplyFocalFadeTinted(System.Drawing.Bitmap bitmap, System.Drawing.Color tint, Neodynamic.WebControls.ImageDraw.FocalShape shape, Neodynamic.WebControls.ImageDraw.FocalSizing sizing, Neodynamic.WebControls.ImageDraw.FocalLocation location, int x, int y, Neodynamic.WebControls.ImageDraw.Fill fill, int width, int height, string pathPoints, int starPoints, int polygonSides, int roundness, int innerRadiusPercentage, bool invert)
	{
		using (System.Drawing.Bitmap focus = CloneBitmap(bitmap))
		{
			if (!invert)
			{
				ApplyTintColor(bitmap, tint);
			}

			using (System.Drawing.Bitmap mask = CreateFadeMask(bitmap, (Neodynamic.WebControls.ImageDraw.FadeShape)shape, (Neodynamic.WebControls.ImageDraw.FadeSizing)sizing, (Neodynamic.WebControls.ImageDraw.FadeLocation)location, x, y, fill, width, height, pathPoints, starPoints, polygonSides, roundness, innerRadiusPercentage))
			{
				if (invert)
				{
					ApplyTintColor(focus, tint);
				}

				ApplyMaskMultiply(focus, mask);
			}

			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				DrawOnGraphics(focus, graphics);
			}
		}
	}

	/// <summary>
	/// Sets every pixel's alpha to one value, including pixels that were fully transparent, whose
	/// stored colors then show at that alpha; colors are untouched.
	/// </summary>
	public static void SetAlphaChannel(System.Drawing.Bitmap bitmap, byte alpha)
	{
		int x, y;
		System.Drawing.Imaging.BitmapData data = PixelHelper.LockBitmap(bitmap, System.Drawing.Imaging.ImageLockMode.ReadWrite);
		ChannelData channels = new ChannelData();
		PixelHelper.ReadChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		int width = bitmap.Width;
		int height = bitmap.Height;
		for (x = 0; x < width; x++)
		{
			for (y = 0; y < height; y++)
			{
				channels.Alpha()[x, y] = alpha;
			}
		}

		PixelHelper.WriteChannels(bitmap, data, ref channels, ChannelSet.AlphaOnly);
		PixelHelper.UnlockBitmap(bitmap, data);
	}
}
