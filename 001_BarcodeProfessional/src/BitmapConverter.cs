/*
 * Reduces any image to an 8-bit indexed bitmap. It redraws the source onto a 32-bit ARGB copy and,
 * unless linear is set, walks every pixel through the VisitPixel hook. It then asks the subclass
 * for a palette and maps each pixel to a palette index. Subclasses supply BuildPalette and
 * GetPaletteIndex, and may override VisitPixel to gather data before the palette is built.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal abstract class BitmapConverter {

	/// <summary>
	/// When true, ConvertToIndexed skips the per-pixel pre-pass.
	/// </summary>
	private bool linear;

	protected abstract unsafe byte GetPaletteIndex(
		PixelUnion* pargb);

	protected abstract ColorPalette BuildPalette(
		ColorPalette palette);

	public BitmapConverter(bool linear) {
		this.linear = linear;
	}

	unsafe protected virtual void ProcessPixels(
		BitmapData data, int w, int h) {

		var row = (byte*)data.Scan0.ToPointer();
		for (var y = 0; y < h; y++) {
			var pargb = (int*)row;
			for (var x = 0; x < w; x++, pargb++) {
				VisitPixel((PixelUnion*)pargb);
			}
			// Stride can exceed w*4 because of row padding, so rows advance by Stride rather than
			// by width.
			row += data.Stride;
		}
	}

	unsafe protected virtual void WriteIndexedPixels(
		BitmapData input, Bitmap output,
		int w, int h, Rectangle rect) {
		var data = output.LockBits(rect,
			ImageLockMode.WriteOnly,
			PixelFormat.Format8bppIndexed);
		try {
			var iRow = (byte*)(input.Scan0.ToPointer());
			var oRow = (byte*)(data.Scan0.ToPointer());
			// Seeds the cache with the first pixel so a run of identical ARGB values calls
			// GetPaletteIndex once; for example, a row of 100 white pixels costs one lookup.
			var cache = *(int*)iRow;
			var index = GetPaletteIndex((PixelUnion*)iRow);
			for (var y = 0; y < h; y++) {
				var iPix = (int*)iRow;
				var oPix = oRow;
				for (var x = 0; x < w; x++) {
					if (cache != *iPix) {
						index = GetPaletteIndex((PixelUnion*)iPix);
						cache = *iPix;
					}
					*oPix = index;
					iPix++;
					oPix++;
				}
				iRow += input.Stride;
				oRow += data.Stride;
			}
		} finally {
			output.UnlockBits(data);
		}

	}

	virtual protected unsafe void VisitPixel(PixelUnion *pPix) {
	}

	/// <summary>
	/// Overlays the four BGRA bytes on one int in Format32bppArgb memory order, so ArgbValue reads
	/// as 0xAARRGGBB on little-endian machines.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal struct PixelUnion {

		[FieldOffset(0)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public byte Blue;
		[FieldOffset(1)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public byte Green;
		[FieldOffset(2)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public byte Red;
		[FieldOffset(3)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public byte Alpha;
		[FieldOffset(0)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int ArgbValue;

		public Color ToColor() {
			return Color.FromArgb(Alpha, Red, Green, Blue);
		}
	}

	public Bitmap ConvertToIndexed(Image source) {
		var height = source.Height;
		var width = source.Width;
		var rect = new Rectangle(0, 0, width, height);
		var bitmap32 = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		var result = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
		using (var g = Graphics.FromImage(bitmap32)) {
			g.PageUnit = GraphicsUnit.Pixel;
			g.DrawImage(source, rect);
		}
		BitmapData data = null;
		try {
			data = bitmap32.LockBits(rect,
				ImageLockMode.ReadOnly,
				PixelFormat.Format32bppArgb);
			if (!linear) {
				ProcessPixels(data, width, height);
			}
			// The palette is built after the pre-pass so that whatever VisitPixel gathered is
			// available. It is assigned back because the Palette getter hands out a copy.
			result.Palette = BuildPalette(result.Palette);
			WriteIndexedPixels(data, result, width, height, rect);
		} finally {
			try {
				bitmap32.UnlockBits(data);
			} finally {
				bitmap32.Dispose();
			}
		}
		return result;
	}
}
