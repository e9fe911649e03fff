/*
 * Several barcode building blocks live here: an abstract converter that turns any image into an
 * 8-bit indexed bitmap, a MicroPDF417 codeword builder, EAN-8 and Postnet symbol drawers, and a
 * 32-bit FNV-1a string hash. The converter first draws the source into a 32bpp ARGB copy. It then
 * optionally runs a per-pixel hook, asks a subclass for the palette and writes one palette index
 * per pixel. The EAN-8 class validates its digits and emits guard and digit patterns. When text
 * follows a '|', it also builds a composite symbol and restacks its own bars beneath it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
namespace Neodynamic.WebControls.BarcodeProfessional
{
	internal abstract class IndexedImageConverter
	{
		/// <summary>
		/// Overlays four bytes on one int, so a pointer into 32bpp ARGB data reads either the
		/// channels or the whole pixel. In memory a Format32bppArgb pixel is ordered blue, green,
		/// red, alpha, which is why Blue sits at offset 0 and Alpha at 3.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		internal struct Pixel2
		{
			[FieldOffset(3)]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public byte Alpha;
			[FieldOffset(2)]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public byte Red;
			[FieldOffset(1)]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public byte Green;
			[FieldOffset(0)]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public byte Blue;
			/// <summary>
			/// Shares offset 0 with Blue, so on a little-endian machine it holds the pixel as
			/// 0xAARRGGBB and lets two pixels be compared with one int comparison.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[FieldOffset(0)]
			public int Argb;
			public Color ToColor()
			{
				return Color.FromArgb((int)this.Alpha, (int)this.Red, (int)this.Green, (int)this.Blue);
			}
		}
		/// <summary>
		/// When true, ConvertToIndexed skips AdjustPixels, so ProcessPixel is never called and
		/// pixels are quantized exactly as drawn.
		/// </summary>
		private bool skipAdjustment;
		public IndexedImageConverter(bool skipAdjustment)
		{
			this.skipAdjustment = skipAdjustment;
		}
		public Bitmap ConvertToIndexed(Image source)
		{
			int height = source.Height;
			int width = source.Width;
			Bitmap result;
			Rectangle bounds = new Rectangle(0, 0, width, height);
			// Drawing into a fresh 32bpp ARGB bitmap normalises any source pixel format, so the
			// pointer loops below can treat every pixel as exactly four bytes.
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			result = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
			Graphics graphics = Graphics.FromImage(bitmap);
			try
			{
				graphics.PageUnit = GraphicsUnit.Pixel;
				graphics.DrawImage(source, bounds);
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
				sourceData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				if (!this.skipAdjustment)
				{
					this.AdjustPixels(sourceData, width, height);
				}
				// The Palette getter returns a copy, so the configured palette only takes effect
				// once it is assigned back. It must be in place before QuantizeRows writes indexes
				// into it.
				result.Palette = this.ConfigurePalette(result.Palette);
				// Runs after AdjustPixels on the same locked data, so quantization sees the
				// adjusted values.
				this.QuantizeRows(sourceData, result, width, height, bounds);
			}
			finally
			{
				bitmap.UnlockBits(sourceData);
				bitmap.Dispose();
			}
			return result;
		}
		/// <summary>
		/// Visits every pixel of the locked ARGB buffer in place and hands each one to
		/// ProcessPixel. With the default empty ProcessPixel nothing changes.
		/// </summary>
		protected virtual unsafe void AdjustPixels(BitmapData source, int width, int height)
		{
			byte* value = (byte*)source.Scan0.ToPointer();
			for (int num = 0; num < height; num++)
			{
				int* ptr = (int*)value;
				for (int num2 = 0; num2 < width; num2++)
				{
					this.ProcessPixel((IndexedImageConverter.Pixel2*)ptr);
					ptr++;
				}
				// Rows advance by Stride rather than width*4, because a GDI+ row can carry padding
				// bytes past its last pixel.
				value += source.Stride;
			}
		}
		/// <summary>
		/// Writes one palette byte per pixel and calls SelectPaletteIndex only when a pixel differs
		/// from the last one looked up. For example, a run of 50 identical white pixels costs one
		/// lookup.
		/// </summary>
		protected virtual unsafe void QuantizeRows(BitmapData source, Bitmap destination, int width, int height, Rectangle bounds)
		{
			BitmapData bitmapData = null;
			try
			{
				bitmapData = destination.LockBits(bounds, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
				byte* value = (byte*)source.Scan0.ToPointer();
				byte* value2 = (byte*)bitmapData.Scan0.ToPointer();
				int* value3 = (int*)value;
				// Seeds the cache with the first pixel. Its index is also written to the first
				// output byte, which the loop then writes again with the same value.
				byte value4 = this.SelectPaletteIndex((IndexedImageConverter.Pixel2*)value3);
				*value2 = value4;
				for (int num = 0; num < height; num++)
				{
					int* ptr = (int*)value;
					byte* ptr3 = value2;
					for (int num3 = 0; num3 < width; num3++)
					{
						// value3 keeps pointing at the last pixel that was looked up, so equal
						// Argb values reuse value4 even across row boundaries.
						if (*value3 != *ptr)
						{
							value4 = this.SelectPaletteIndex((IndexedImageConverter.Pixel2*)ptr);
							value3 = ptr;
						}
						*ptr3 = value4;
						ptr3++;
						ptr++;
					}
					value += source.Stride;
					value2 += bitmapData.Stride;
				}
			}
			finally
			{
				destination.UnlockBits(bitmapData);
			}
		}
		/// <summary>
		/// Hook for in-place pixel changes before quantization; the base version does nothing.
		/// </summary>
		protected virtual unsafe void ProcessPixel(IndexedImageConverter.Pixel2* pixel)
		{
		}
		/// <summary>
		/// Subclasses supply the index for a pixel and fill the palette that those indexes refer
		/// to; the two must agree.
		/// </summary>
		protected abstract unsafe byte SelectPaletteIndex(IndexedImageConverter.Pixel2* pixel);
		protected abstract ColorPalette ConfigurePalette(ColorPalette palette);
	}
}
namespace Neodynamic.WebControls.BarcodeProfessional
{
	internal sealed class MicroPdf417Encoder : MicroPdf417Encoder2
	{
		internal short columnCount = 2;
		/// <summary>
		/// Returns false for a null or empty value and builds nothing. Otherwise it fills Codewords
		/// with a leading 918, the auto-encoded data, 900 padding, then error-correction codewords.
		/// It also fixes Columns, Rows and CurrentVersion.
		/// </summary>
		protected override bool BuildCodewords()
		{
			if (this.GetValueText() != null && this.GetValueText().Length > 0)
			{
				base.Codewords = new ArrayList();
				base.Codewords.Add(918);
				base.Codewords.AddRange(base.EncodeAuto(this.GetValueText(), 2));
				// 126 codewords, counting the leading 918, is the ceiling accepted here; larger
				// data fails before any version lookup.
				if (base.Codewords.Count > 126)
				{
					throw new BarcodeException(15000);
				}
				int num = base.Codewords.Count;
				MicroPdf417Version microPdf417Version = base.FindVersionFor(num);
				if (microPdf417Version == MicroPdf417Version.Auto)
				{
					throw new BarcodeException(15000);
				}
				// Auto takes the smallest fitting version. An explicit version is kept only if it
				// is not below the one found, which relies on the enum values growing with
				// capacity.
				if (base.CurrentVersion == MicroPdf417Version.Auto)
				{
					base.CurrentVersion = microPdf417Version;
				}
				else if (base.CurrentVersion < microPdf417Version)
				{
					throw new BarcodeException(15000);
				}
				this.GetProperties().Add(ResourceStrings.GetString(2108201165), base.CurrentVersion);
				// VersionCapacities is indexed by version minus one. Column 0 gives the column
				// count and column 1 the row count.
				int num2 = (int)(base.CurrentVersion - 1);
				base.Columns = MicroPdf417Encoder2.VersionCapacities[num2][0];
				// Versions with fewer than 4 columns are replaced by the smallest 4-column version,
				// from capacity row 23 upward, that holds the data; the padding and error correction
				// below then use that row.
				if (base.Columns < 4)
				{
					num2 = 23;
					while (MicroPdf417Encoder2.VersionCapacities[num2][4] < num)
					{
						num2++;
					}
					base.Columns = 4;
					base.CurrentVersion = (MicroPdf417Version)(num2 + 1);
				}
				base.Rows = MicroPdf417Encoder2.VersionCapacities[num2][1];
				this.GetProperties().Add(ResourceStrings.GetString(2108214081), base.Columns);
				this.GetProperties().Add(ResourceStrings.GetString(2108214101), base.Rows);
				// num is the count before padding. With 20 codewords and a capacity of 24, four
				// 900 codewords are added; when they already match, none are.
				int num3 = MicroPdf417Encoder2.VersionCapacities[num2][4] - num;
				if (num3 > 0)
				{
					for (int i = 0; i < num3; i++)
					{
						base.Codewords.Add(900);
					}
				}
				// Error correction is computed over the padded data, using values from columns 3
				// and 5 of the chosen capacity row. It is then appended after the data.
				int num4 = MicroPdf417Encoder2.VersionCapacities[num2][3];
				int[] dataCodewords = (int[])base.Codewords.ToArray(typeof(int));
				base.Codewords.AddRange(this.ComputeErrorCorrection(dataCodewords, MicroPdf417Encoder2.CodewordClusters, num4, MicroPdf417Encoder2.VersionCapacities[num2][5]));
				return true;
			}
			return false;
		}
	}
}
namespace Neodynamic.WebControls.BarcodeProfessional
{
	internal sealed class Ean8Barcode : EanUpcBarcode
	{
		private static string validCharsPattern = ResourceStrings.GetString(2108221944);
		private Hashtable leftPatterns;
		private Hashtable rightPatterns;
		/// <summary>
		/// 0 draws a plain EAN-8. 1 tries CompositeEncoderA and drops to 2 on any failure. 2 uses
		/// MicroPdf417Encoder3. ResetBarCollection resets it to 0 only when there is no composite
		/// text.
		/// </summary>
		internal short fallbackLevel = 0;
		/// <summary>
		/// Text after the first '|' in the value; it is empty when there is none.
		/// </summary>
		private string compositeData = string.Empty;
		/// <summary>
		/// Reports only whether fallbackLevel is above zero.
		/// </summary>
		public override bool IsValid()
		{
			return this.fallbackLevel > 0;
		}
		internal override void ResetBarCollection()
		{
			if (this.GetValueText() == null || this.GetValueText().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			// "1234567|ABC" leaves "1234567" as the value and "ABC" as composite data. Pieces
			// after a second '|' are dropped.
			string[] array = this.GetValueText().Split(new char[]
			{
				'|'
			});
			this.SetValueText(array[0]);
			this.compositeData = ((array.Length > 1) ? array[1] : string.Empty);
			if (!BarcodeSymbology.IsMatchPattern(this.GetValueText(), Ean8Barcode.validCharsPattern))
			{
				throw new BarcodeException(11000);
			}
			if (this.GetValueText().Length < 7 || this.GetValueText().Length > 8)
			{
				throw new BarcodeException(11000);
			}
			// Seven digits are accepted and completed with a check digit in DrawBars. Eight digits
			// must already carry a correct one.
			if (this.GetValueText().Length == 7)
			{
				this.SetIsDrawn(true);
			}
			else if (!this.HasValidCheckDigit(this.GetValueText()))
			{
				throw new BarcodeException(11000);
			}
			// With ForceCheck the composite text goes through ValidateEncodedData; otherwise it
			// only has to pass the Code 128 charset test.
			if (this.compositeData.Length > 0)
			{
				if (this.GetForceCheck())
				{
					Code128Barcode2.ValidateEncodedData(this.compositeData);
				}
				else if (!Code128Barcode2.IsValidCharset(this.compositeData))
				{
					throw new BarcodeException(11001);
				}
			}
			else
			{
				this.fallbackLevel = 0;
			}
			// The base reset runs first, so DrawBars starts from a fresh bar collection.
			base.ResetBarCollection();
			this.DrawBars();
		}
		/// <summary>
		/// Throws for any length other than 8. It compares the eighth character with the check
		/// digit computed from the first seven, so ComputeCheckDigit must yield a single digit for
		/// char.Parse.
		/// </summary>
		public bool HasValidCheckDigit(string value)
		{
			if (value.Length != 8)
			{
				throw new BarcodeException(11000);
			}
			return char.Parse(EanUpcBarcode.ComputeCheckDigit(value.Substring(0, 7)).ToString(CultureInfo.InvariantCulture)) == value[7];
		}
		protected void DrawBars()
		{
			// Correction step of one thirteenth of a module. With module width 1.3 and spacing 1.0
			// it is 0.1, so a group-one digit gets spacing 0.9 in the left half and 1.1 in the
			// right, and group-two digits the reverse.
			double num = (double)this.GetModuleWidth() / 13.0;
			double num2 = (double)this.GetBarSpacing();
			if (this.GetValueText().Length == 7)
			{
				this.SetValueText(this.GetValueText() + EanUpcBarcode.ComputeCheckDigit(this.GetValueText()).ToString(CultureInfo.InvariantCulture));
			}
			// Guard patterns are drawn with tall bars only when FitToWidth is set; the flag is
			// turned off again straight after.
			if (this.GetFitToWidth())
			{
				this.SetUseTallBars(true);
				this.AddPattern(ResourceStrings.GetString(2108221895), ResourceStrings.GetString(2108223386));
				this.SetUseTallBars(false);
			}
			else
			{
				this.AddPattern(ResourceStrings.GetString(2108221895), ResourceStrings.GetString(2108223386));
			}
			this.GetBarCollection().SetLeftDigitsStart((double)this.GetXPosition());
			string text = string.Empty;
			for (int i = 0; i < 8; i++)
			{
				if (i <= 3)
				{
					if (EanUpcBarcode.IsGroupOneChar(this.GetValueText()[i]) && this.GetAllowCorrection())
					{
						this.SetBarSpacing(num2 - num);
					}
					else if (EanUpcBarcode.IsGroupTwoChar(this.GetValueText()[i]) && this.GetAllowCorrection())
					{
						this.SetBarSpacing(num2 + num);
					}
					// Both tables are filled with the same strings in InitializePatterns, so the
					// lookup itself does not set the halves apart.
					text = (string)this.leftPatterns[this.GetValueText()[i]];
					this.AddPattern(text, ResourceStrings.GetString(2108211806));
				}
				else
				{
					if (EanUpcBarcode.IsGroupOneChar(this.GetValueText()[i]) && this.GetAllowCorrection())
					{
						this.SetBarSpacing(num2 + num);
					}
					else if (EanUpcBarcode.IsGroupTwoChar(this.GetValueText()[i]) && this.GetAllowCorrection())
					{
						this.SetBarSpacing(num2 - num);
					}
					text = (string)this.rightPatterns[this.GetValueText()[i]];
					this.AddPattern(text, ResourceStrings.GetString(2108223421));
				}
				// Spacing goes back to the base value after every digit, so a correction never
				// carries over to the next one.
				this.SetBarSpacing(num2);
				// After the fourth digit the left half ends, the centre pattern is drawn and the
				// right half starts; these X positions feed the text layout.
				if (i == 3)
				{
					this.GetBarCollection().SetLeftDigitsEnd((double)this.GetXPosition());
					if (this.GetFitToWidth())
					{
						this.SetUseTallBars(true);
						this.AddPattern(ResourceStrings.GetString(2108221905), ResourceStrings.GetString(2108221917));
						this.SetUseTallBars(false);
					}
					else
					{
						this.AddPattern(ResourceStrings.GetString(2108221905), ResourceStrings.GetString(2108221917));
					}
					this.GetBarCollection().SetRightDigitsStart((double)this.GetXPosition());
				}
			}
			this.GetBarCollection().SetRightDigitsEnd((double)this.GetXPosition());
			if (this.GetFitToWidth())
			{
				this.SetUseTallBars(true);
				this.AddPattern(ResourceStrings.GetString(2108221895), ResourceStrings.GetString(2108223386));
				this.SetUseTallBars(false);
			}
			else
			{
				this.AddPattern(ResourceStrings.GetString(2108221895), ResourceStrings.GetString(2108223386));
			}
			this.GetBarCollection().SetSymbolEnd((double)this.GetXPosition());
			if (this.GetSupplement() != Supplement.None)
			{
				this.RenderDigits(this.GetText());
			}
			if (this.GetShowChecksum())
			{
				// A value completed from seven digits may get the tag appended to the custom text
				// when AutoSize is on.
				if (this.GetIsDrawn() && this.GetAutoSize())
				{
					this.SetCustomText((this.GetTag() != null) ? (this.GetValueText() + this.GetTag()) : this.GetValueText());
				}
				else
				{
					this.SetCustomText(this.GetValueText());
				}
			}
			if (this.fallbackLevel > 0)
			{
				BarcodeSymbology composite = null;
				if (this.fallbackLevel == 1)
				{
					try
					{
						composite = new CompositeEncoderA();
						((CompositeEncoderA)composite).ColumnCount = 3;
						composite.SetValueText(this.compositeData);
						composite.SetModuleWidth(this.GetModuleWidth());
						composite.SetWideRatio(this.GetWideRatio());
						composite.ResetBarCollection();
						if (composite.GetProperties().Count > 0)
						{
							foreach (object current in composite.GetProperties().Keys)
							{
								this.GetProperties().Add(current, composite.GetProperties()[current]);
							}
						}
					}
					catch
					{
						// Any exception from the first composite encoder switches to the
						// MicroPdf417Encoder3 path below.
						this.fallbackLevel = 2;
					}
				}
				if (this.fallbackLevel == 2)
				{
					composite = new MicroPdf417Encoder3();
					((MicroPdf417Encoder3)composite).ColumnCount = 3;
					composite.SetValueText(this.compositeData);
					composite.SetModuleWidth(this.GetModuleWidth());
					composite.SetWideRatio(this.GetWideRatio());
					composite.ResetBarCollection();
					if (composite.GetProperties().Count > 0)
					{
						foreach (object current2 in composite.GetProperties().Keys)
						{
							this.GetProperties().Add(current2, composite.GetProperties()[current2]);
						}
					}
				}
				// Restacks the symbol: composite bars first, then six separator modules, then the
				// saved EAN bars moved right and down. The text marks are shifted by the same
				// horizontal offset.
				if (composite.GetBarCollection().GetRectangles().Count > 0)
				{
					double moduleWidth = this.GetModuleWidth();
					BarCollection savedBars = new BarCollection();
					savedBars.GetRectangles().AddRange(this.GetBarCollection().GetRectangles());
					this.GetBarCollection().GetRectangles().Clear();
					SymbolMetrics metrics = composite.GetBarCollection().GetSize();
					// Puts the EAN's right end one module left of the composite's right edge. With
					// composite width 80, symbol end 67 and module 1, num3 is 12.
					double num3 = metrics.GetWidth() - this.GetBarCollection().GetSymbolEnd() - moduleWidth;
					double num4 = metrics.GetHeight();
					this.GetBarCollection().GetRectangles().AddRange(composite.GetBarCollection().GetRectangles());
					// Three rows of two module-wide marks, each two modules tall. The outer pair
					// steps one module left on the middle row. With composite height 30 and module
					// 1 they sit at heights 30, 32 and 34, and the EAN bars start at 36.
					this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(num3, num4, moduleWidth, 2.0 * moduleWidth, true));
					this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() - moduleWidth * 2.0, num4, moduleWidth, 2.0 * moduleWidth, true));
					num4 += moduleWidth * 2.0;
					this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(num3 - moduleWidth, num4, moduleWidth, 2.0 * moduleWidth, true));
					this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() - moduleWidth, num4, moduleWidth, 2.0 * moduleWidth, true));
					num4 += moduleWidth * 2.0;
					this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(num3, num4, moduleWidth, 2.0 * moduleWidth, true));
					this.GetBarCollection().GetRectangles().Add(new ModuleRectangle(metrics.GetWidth() - moduleWidth * 2.0, num4, moduleWidth, 2.0 * moduleWidth, true));
					num4 += moduleWidth * 2.0;
					// ModuleRectangle is written back after changing, so the shifted copy replaces
					// the list entry.
					for (int j = 0; j < savedBars.GetRectangles().Count; j++)
					{
						ModuleRectangle module = savedBars.GetRectangles()[j];
						module.SetLeft(module.GetLeft() + num3);
						module.SetTop(module.GetTop() + num4);
						savedBars.GetRectangles()[j] = module;
					}
					this.GetBarCollection().GetRectangles().AddRange(savedBars.GetRectangles());
					BarCollection bars1 = this.GetBarCollection();
					bars1.SetRightDigitsStart(bars1.GetRightDigitsStart() + num3);
					BarCollection bars2 = this.GetBarCollection();
					bars2.SetLeftDigitsEnd(bars2.GetLeftDigitsEnd() + num3);
					BarCollection bars3 = this.GetBarCollection();
					bars3.SetLeftDigitsStart(bars3.GetLeftDigitsStart() + num3);
					BarCollection bars4 = this.GetBarCollection();
					bars4.SetSymbolEnd(bars4.GetSymbolEnd() + num3);
					BarCollection bars5 = this.GetBarCollection();
					bars5.SetRightDigitsEnd(bars5.GetRightDigitsEnd() + num3);
					BarCollection bars6 = this.GetBarCollection();
					bars6.SetEndPosition(bars6.GetEndPosition() + num3);
					BarCollection bars7 = this.GetBarCollection();
					bars7.SetStartPosition(bars7.GetStartPosition() + num3);
				}
			}
		}
		/// <summary>
		/// Keys are boxed chars '0' to '9', matching the char lookups in DrawBars.
		/// </summary>
		private void InitializePatterns()
		{
			this.leftPatterns = new Hashtable();
			this.leftPatterns.Add('0', ResourceStrings.GetString(2108211496));
			this.leftPatterns.Add('1', ResourceStrings.GetString(2108211507));
			this.leftPatterns.Add('2', ResourceStrings.GetString(2108211518));
			this.leftPatterns.Add('3', ResourceStrings.GetString(2108211465));
			this.leftPatterns.Add('4', ResourceStrings.GetString(2108211476));
			this.leftPatterns.Add('5', ResourceStrings.GetString(2108211487));
			this.leftPatterns.Add('6', ResourceStrings.GetString(2108211562));
			this.leftPatterns.Add('7', ResourceStrings.GetString(2108221601));
			this.leftPatterns.Add('8', ResourceStrings.GetString(2108221612));
			this.leftPatterns.Add('9', ResourceStrings.GetString(2108211573));
			this.rightPatterns = new Hashtable();
			this.rightPatterns.Add('0', ResourceStrings.GetString(2108211496));
			this.rightPatterns.Add('1', ResourceStrings.GetString(2108211507));
			this.rightPatterns.Add('2', ResourceStrings.GetString(2108211518));
			this.rightPatterns.Add('3', ResourceStrings.GetString(2108211465));
			this.rightPatterns.Add('4', ResourceStrings.GetString(2108211476));
			this.rightPatterns.Add('5', ResourceStrings.GetString(2108211487));
			this.rightPatterns.Add('6', ResourceStrings.GetString(2108211562));
			this.rightPatterns.Add('7', ResourceStrings.GetString(2108221601));
			this.rightPatterns.Add('8', ResourceStrings.GetString(2108221612));
			this.rightPatterns.Add('9', ResourceStrings.GetString(2108211573));
		}
		public Ean8Barcode()
		{
			this.InitializePatterns();
		}
	}
}
namespace Neodynamic.WebControls.BarcodeProfessional
{
	internal sealed class PostnetBarcode : BarcodeSymbology
	{
		/// <summary>
		/// Indexed by digit value; each character of a pattern is one digit read as a width in
		/// modules.
		/// </summary>
		private string[] digitPatterns = new string[]
		{
			ResourceStrings.GetString(2108202590),
			ResourceStrings.GetString(2108202671),
			ResourceStrings.GetString(2108202624),
			ResourceStrings.GetString(2108202641),
			ResourceStrings.GetString(2108202722),
			ResourceStrings.GetString(2108202739),
			ResourceStrings.GetString(2108202690),
			ResourceStrings.GetString(2108202707),
			ResourceStrings.GetString(2108202276),
			ResourceStrings.GetString(2108202291)
		};
		private static string validCharsPattern = ResourceStrings.GetString(2108202242);
		internal override void ResetBarCollection()
		{
			if (this.GetValueText() == null || this.GetValueText().Length == 0)
			{
				throw new BarcodeException(10000);
			}
			if (!BarcodeSymbology.IsMatchPattern(this.GetValueText(), PostnetBarcode.validCharsPattern))
			{
				throw new BarcodeException(11000);
			}
			base.ResetBarCollection();
			this.DrawBars();
		}
		/// <summary>
		/// Works on the value with one resource string removed, padded on the right with '0' to six
		/// characters. The first six digits are summed for a check digit, and bars are emitted from
		/// the digit patterns.
		/// </summary>
		protected void DrawBars()
		{
			StringBuilder stringBuilder = new StringBuilder();
			string text = this.GetValueText().Replace(ResourceStrings.GetString(2108212417), string.Empty).PadRight(6, '0');
			int num = 0;
			for (int i = 0; i < 6; i++)
			{
				num += (byte)text[i] - 48;
			}
			// Makes sum plus check a multiple of ten. For "12345", padded to "123450", the sum is
			// 15 and the check is 5; a sum of 20 gives 0, not 10.
			int num2 = 10 - num % 10;
			if (num2 == 10)
			{
				num2 = 0;
			}
			text += num2;
			// Digits 5 down to 0 are emitted in reverse order, then the character at index 6,
			// which for a six-character text is the check digit.
			for (int i = 5; i >= 0; i--)
			{
				stringBuilder.Append(this.digitPatterns[(byte)text[i] - 48]);
			}
			stringBuilder.Append(this.digitPatterns[(byte)text[6] - 48]);
			bool flag = true;
			// flag alternates bar and gap on every character. A '0' adds a zero-width gap but
			// still uses up its turn in the alternation.
			for (int i = 0; i < stringBuilder.Length; i++)
			{
				if (stringBuilder[i] == '0')
				{
					this.AddBar(false, (double)(this.GetModuleWidth() * ((byte)stringBuilder[i] - 48)));
				}
				else
				{
					this.AddBar(flag, (double)(this.GetModuleWidth() * ((byte)stringBuilder[i] - 48)));
				}
				flag = !flag;
			}
			if (this.GetShowChecksum())
			{
				this.SetCustomText(this.GetValueText());
			}
		}
	}
}
namespace Neodynamic.WebControls.BarcodeProfessional
{
	internal sealed class Fnv1aHasher
	{
		/// <summary>
		/// 32-bit FNV-1a with offset basis 2166136261 and prime 16777619. Null gives 0 and an empty
		/// string gives the offset basis.
		/// </summary>
		internal static uint ComputeHash(string str)
		{
			uint num = 0u;
			if (str != null)
			{
				num = 2166136261u;
				for (int i = 0; i < str.Length; i++)
				{
					// XORs the whole 16-bit char rather than single bytes. The multiply relies on
					// unchecked int arithmetic wrapping to 32 bits.
					num = (uint)(((int)str[i] ^ (int)num) * 16777619);
				}
			}
			return num;
		}
	}
}
