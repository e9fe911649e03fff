/*
 * Builds small white bitmaps. CreateErrorImage sizes an image to the message as measured in the
 * default system font, wrapped at 300 pixels, and draws it in dark red; CreateBlankImage returns a
 * 1 by 1 image.
 */
using System.Drawing;

sealed class ErrorImageFactory {		

	internal static Bitmap CreateErrorImage (string errorText)
	{
		string message = "ERROR! " + errorText;
		
		SizeF size = SizeF.Empty;
		using (var measureBitmap = new Bitmap (1, 1))
		using (var measureGraphics = Graphics.FromImage (measureBitmap)) {
			size = measureGraphics.MeasureString (message, SystemFonts.DefaultFont, 300);
		}

		// Adds 3 pixels of margin on each side, matching the text origin at (3,3).
		size.Height += 6;
		size.Width += 6;
		var image = new Bitmap ((int)size.Width, (int)size.Height);
		
		using (var graphics = Graphics.FromImage (image)) {
			graphics.Clear (Color.White);
			graphics.DrawString (message, SystemFonts.DefaultFont, Brushes.DarkRed, 
				new RectangleF (3, 3, size.Width - 3, size.Height - 3));
		}
		return image;
	}

	internal static Bitmap CreateBlankImage ()
	{
		var image = new Bitmap (1, 1);
		using (var graphics = Graphics.FromImage (image)) {
			graphics.Clear (Color.White);
		}
		return image;
	}
	
}
