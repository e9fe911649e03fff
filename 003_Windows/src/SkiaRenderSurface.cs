/*
 * Draws a label item through SkiaSharp straight into the back buffer of a WPF WriteableBitmap,
 * then paints that bitmap over the element's layout area. A render error is caught and stored, and
 * a red placeholder is drawn in its place. Each render ends by raising PaintSurface so handlers
 * can draw on the same surface. The file also holds a label element that shows either a path
 * geometry or an image file, and a signature check over values built from byte arrays. Rounding it
 * out are a colored Canvas border, tooltip-styled icons and a growing-buffer stream reader.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.WPF.ThermalLabelEditor;
using SkiaSharp;
[DefaultEvent("PaintSurface")]
[DefaultProperty("Name")]
internal sealed class SkiaRenderSurface : FrameworkElement
{
	/// <summary>
	/// Captured once in the constructor; when true, OnRender draws nothing at all.
	/// </summary>
	private readonly bool isDesignMode;

	/// <summary>
	/// Reused across renders and reallocated only when the computed pixel size changes.
	/// </summary>
	private System.Windows.Media.Imaging.WriteableBitmap bitmap;

	/// <summary>
	/// When true, the canvas is the element's ActualWidth and ActualHeight truncated to whole
	/// pixels, and the dpi scale is not applied.
	/// </summary>
	private bool pixelMode;

	/// <summary>
	/// Scale factor for both the canvas size and the item's Dpi; any value at or below 1 is treated
	/// as 1.
	/// </summary>
	private double dpi;

	private Neodynamic.SDK.Printing.Item item;

	/// <summary>
	/// Reset to null at the start of every render and set only when drawing the item throws.
	/// </summary>
	private Exception renderError;

	[Browsable(false)]
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[BindableAttribute(false)]
	public SKSize BitmapSize
	{
		get
		{
			if (bitmap == null)
			{
				return SKSize.Empty;
			}
			return new SKSize(bitmap.PixelWidth, bitmap.PixelHeight);
		}
	}

	[Category("Appearance")]
	public event EventHandler<SurfaceEventArgs> PaintSurface;

	public SkiaRenderSurface()
	{
		isDesignMode = DesignerProperties.GetIsInDesignMode(this);
	}

	public bool GetPixelMode()
	{
		return pixelMode;
	}

	/// <summary>
	/// Invalidating forces a new OnRender, which recomputes the canvas size under the new mode.
	/// </summary>
	public void SetPixelMode(bool enabled)
	{
		pixelMode = enabled;
		InvalidateVisual();
	}

	protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
	{
		base.OnRender(drawingContext);
		if (isDesignMode)
		{
			return;
		}
		if (base.Visibility != Visibility.Visible)
		{
			return;
		}
		double x = default(double);
		double y = default(double);
		// Returns the size in device pixels plus the scale factors used for the bitmap's DPI.
		SKSizeI sKSizeI = GetCanvasSize(out x, out y);
		// An element not yet laid out has zero size, so nothing is drawn and no bitmap is created.
		if (sKSizeI.Width <= 0 || sKSizeI.Height <= 0)
		{
			return;
		}
		SKImageInfo sKImageInfo = new SKImageInfo(sKSizeI.Width, sKSizeI.Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
		if (bitmap == null || sKImageInfo.Width != bitmap.PixelWidth || sKImageInfo.Height != bitmap.PixelHeight)
		{
			// Bitmap DPI is 96 times the scale, so WPF maps its pixels back onto the layout size;
			// 200x100 at scale 2 becomes 400x200 pixels at 192 DPI.
			bitmap = new System.Windows.Media.Imaging.WriteableBitmap(sKImageInfo.Width, sKSizeI.Height, 96.0 * x, 96.0 * y, System.Windows.Media.PixelFormats.Pbgra32, null);
		}
		// SKSurface writes directly into the locked back buffer; the finally block unlocks it even
		// if drawing or a PaintSurface handler throws.
		bitmap.Lock();
		try
		{
			using (SKSurface sKSurface = SKSurface.Create(sKImageInfo, bitmap.BackBuffer, bitmap.BackBufferStride))
			{
				// Clearing first keeps pixels from the previous frame from showing through.
				sKSurface.Canvas.Clear(SKColors.Transparent);
				SetRenderError(null);
				if (GetItem() != null)
				{
					try
					{
						DrawItem(sKSurface.Canvas);
					}
					catch (Exception ex)
					{
						// The exception is stored rather than rethrown, and any partial drawing is
						// wiped before the placeholder goes in.
						SetRenderError(ex);
						sKSurface.Canvas.Clear(SKColors.Transparent);
						DrawErrorPlaceholder(sKSurface.Canvas, sKImageInfo.Width, sKImageInfo.Height);
					}
				}
				// Raised whether or not an item exists and even after a render error.
				OnPaintSurface(new SurfaceEventArgs(sKSurface, sKImageInfo));
			}
			// Marking the whole area dirty while still locked is what makes WPF pick up the new
			// pixels.
			bitmap.AddDirtyRect(new System.Windows.Int32Rect(0, 0, sKImageInfo.Width, sKSizeI.Height));
		}
		finally
		{
			bitmap.Unlock();
		}
		// Stretched into the layout size; with a scale above 1 this shows the higher-resolution
		// bitmap at normal size.
		drawingContext.DrawImage(bitmap, new System.Windows.Rect(0.0, 0.0, base.ActualWidth, base.ActualHeight));
	}

	/// <summary>
	/// Sets the item's Dpi and draws it with its rotation temporarily zeroed. The angle is restored
	/// in finally even if drawing throws; an angle of 0 needs no restoring.
	/// </summary>
	private void DrawItem(SKCanvas e)
	{
		// A dpi of 1.5 gives 144; 0, 1 or any smaller value gives 96.
		GetItem().Dpi = ((!(GetDpi() <= 1.0)) ? (96.0 * GetDpi()) : 96.0);
		int num = GetRotationAngle(GetItem());
		SetRotationAngle(GetItem(), 0);
		try
		{
			Neodynamic.SDK.Printing.Item currentItem = GetItem();
			SKCanvas canvas = e;
			ItemRenderer.DrawOnCanvas(currentItem, canvas);
		}
		finally
		{
			if (num != 0)
			{
				SetRotationAngle(GetItem(), num);
			}
		}
	}

	/// <summary>
	/// Only text, barcode and table shape items carry an angle here; every other item reports 0 and
	/// is left untouched.
	/// </summary>
	private static int GetRotationAngle(Neodynamic.SDK.Printing.Item item)
	{
		if (item is TextItem)
		{
			return ((TextItem)item).RotationAngle;
		}
		if (item is BarcodeItem)
		{
			return ((BarcodeItem)item).RotationAngle;
		}
		if (item is TableShapeItem)
		{
			return ((TableShapeItem)item).RotationAngle;
		}
		return 0;
	}

	private static void SetRotationAngle(Neodynamic.SDK.Printing.Item item, int angle)
	{
		if (item is TextItem)
		{
			((TextItem)item).RotationAngle = angle;
			return;
		}
		if (item is BarcodeItem)
		{
			((BarcodeItem)item).RotationAngle = angle;
			return;
		}
		if (item is TableShapeItem)
		{
			((TableShapeItem)item).RotationAngle = angle;
		}
	}

	/// <summary>
	/// Fills with translucent red, outlines in darker red and draws both diagonals. Insetting by
	/// 0.5 centers the 1-pixel stroke on pixel centers so it stays crisp.
	/// </summary>
	private static void DrawErrorPlaceholder(SKCanvas canvas, int width, int height)
	{
		using (SKPaint sKPaint = new SKPaint
		{
			Color = new SKColor(byte.MaxValue, 0, 0, 25),
			Style = SKPaintStyle.Fill
		})
		using (SKPaint sKPaint2 = new SKPaint
		{
			Color = new SKColor(200, 0, 0, 180),
			Style = SKPaintStyle.Stroke,
			StrokeWidth = 1f,
			IsAntialias = true
		})
		{
			SKRect sKRect = new SKRect(0.5f, 0.5f, width - 0.5f, height - 0.5f);
			canvas.DrawRect(sKRect, sKPaint);
			canvas.DrawRect(sKRect, sKPaint2);
			canvas.DrawLine(sKRect.Left, sKRect.Top, sKRect.Right, sKRect.Bottom, sKPaint2);
			canvas.DrawLine(sKRect.Right, sKRect.Top, sKRect.Left, sKRect.Bottom, sKPaint2);
		}
	}

	protected void OnPaintSurface(SurfaceEventArgs e)
	{
		PaintSurface?.Invoke(this, e);
	}

	protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
	{
		base.OnRenderSizeChanged(sizeInfo);
	}

	/// <summary>
	/// Both factors stay 1.0 when the size is invalid or pixel mode is on.
	/// </summary>
	private SKSizeI GetCanvasSize(out double dpiX, out double dpiY)
	{
		dpiX = 1.0;
		dpiY = 1.0;
		double actualWidth = base.ActualWidth;
		double actualHeight = base.ActualHeight;
		if (!IsValidDimension(actualWidth) || !IsValidDimension(actualHeight))
		{
			return SKSizeI.Empty;
		}
		if (GetPixelMode())
		{
			return new SKSizeI((int)actualWidth, (int)actualHeight);
		}
		System.Windows.Media.Matrix m = System.Windows.PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
		dpiX = m.M11;
		dpiY = m.M22;
		// The factors handed back come from the dpi field, with values at or below 1 clamped to 1.
		dpiX = ((!(GetDpi() <= 1.0)) ? GetDpi() : 1.0);
		dpiY = ((!(GetDpi() <= 1.0)) ? GetDpi() : 1.0);
		// 150.3 wide at scale 1.5 is 225.45, giving 225; an exact .5 rounds away from zero.
		return new SKSizeI((int)Math.Round(actualWidth * dpiX, 0, MidpointRounding.AwayFromZero), (int)Math.Round(actualHeight * dpiY, 0, MidpointRounding.AwayFromZero));
	}

	internal double GetDpi()
	{
		return dpi;
	}

	internal void SetDpi(double value)
	{
		dpi = value;
	}

	internal Neodynamic.SDK.Printing.Item GetItem()
	{
		return item;
	}

	internal void SetItem(Neodynamic.SDK.Printing.Item item)
	{
		this.item = item;
	}

	internal Exception GetRenderError()
	{
		return renderError;
	}

	private void SetRenderError(Exception ex)
	{
		renderError = ex;
	}

	/// <summary>
	/// Rejects NaN, infinities, zero and negative sizes.
	/// </summary>
	internal static bool IsValidDimension(double value)
	{
		if (double.IsNaN(value) || double.IsInfinity(value))
		{
			return false;
		}
		return value > 0.0;
	}
}
/// <summary>
/// Icon whose image is the base64-decoded ThermalLabelEditor.IconNotVisible string.
/// </summary>
internal sealed class NotVisibleIcon : IconCanvasBase
{
	protected override byte[] GetImageBytes()
	{
		return Convert.FromBase64String(ThermalLabelEditor.IconNotVisible);
	}
}
/// <summary>
/// Shows its shape either as a filled Path inside the body border or as an image brush on that
/// border.
/// </summary>
internal sealed class ShapeLabelElement : LabelElement
{
	private System.Windows.Controls.Border border;

	private System.Windows.Media.Imaging.BitmapImage bitmapImage;

	private System.Windows.Media.Geometry geometry;

	/// <summary>
	/// Not hit-testable, so mouse input goes to the border beneath it instead of the path.
	/// </summary>
	private System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();

	private string imagePath = string.Empty;

	private string geometryData = string.Empty;

	private System.Windows.Media.Color fillColor = System.Windows.Media.Colors.Black;

	/// <summary>
	/// The border is added first as Body, and the markers are added after it, so they draw above
	/// it. Its transparent background keeps the empty border hit-testable.
	/// </summary>
	public ShapeLabelElement()
	{
		string name = CreateUniqueId();
		border = new System.Windows.Controls.Border();
		border.Name = name;
		Body = border;
		base.Children.Add(border);
		border.Background = System.Windows.Media.Brushes.Transparent;
		border.BorderThickness = new System.Windows.Thickness(1.0);
		border.BorderBrush = System.Windows.Media.Brushes.Silver;
		path.IsHitTestVisible = false;
		base.Children.Add(DataFieldMarker);
		base.Children.Add(LockedMarker);
		base.Children.Add(EditableMarker);
		base.Children.Add(ExpressionMarker);
		base.Children.Add(VisibleMarker);
		base.Children.Add(CommentsMarker);
		base.Children.Add(ReadOnlyMarker);
	}

	protected override void RaisePropertyChanged(LabelElement builtInChildItem, string propName)
	{
		base.RaisePropertyChanged(builtInChildItem, propName);
	}

	internal override bool CanContainChildren()
	{
		return true;
	}

	internal string GetImagePath()
	{
		return imagePath;
	}

	/// <summary>
	/// Every setter calls UpdateShape at once, so the last setter called decides the displayed
	/// content.
	/// </summary>
	internal void SetImagePath(string value)
	{
		imagePath = value;
		UpdateShape();
	}

	internal string GetGeometryData()
	{
		return geometryData;
	}

	internal void SetGeometryData(string value)
	{
		geometryData = value;
		UpdateShape();
	}

	internal System.Windows.Media.Color GetFillColor()
	{
		return fillColor;
	}

	internal void SetFillColor(System.Windows.Media.Color value)
	{
		fillColor = value;
		UpdateShape();
	}

	/// <summary>
	/// Parsable geometry text takes precedence and clears the image. If parsing fails, or there is
	/// no geometry text, an existing image file is used. With neither available, UpdateTooltipText
	/// runs, which may apply the default geometry.
	/// </summary>
	private void UpdateShape()
	{
		if (!string.IsNullOrWhiteSpace(geometryData))
		{
			try
			{
				System.Windows.Media.Geometry parsedGeometry = System.Windows.Media.Geometry.Parse(geometryData);
				// Frozen geometry can be shared and is stored for reuse by SetSize.
				if (parsedGeometry.CanFreeze)
				{
					parsedGeometry.Freeze();
				}
				geometry = parsedGeometry;
				bitmapImage = null;
				ApplyGeometry(parsedGeometry, fillColor);
				return;
			}
			catch
			{
				geometry = null;
			}
		}
		if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
		{
			System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
			image.BeginInit();
			// Loaded from the full path of the file; the element's body is then resized to the
			// image's pixel dimensions.
			image.UriSource = new Uri(Path.GetFullPath(imagePath));
			image.EndInit();
			image.Freeze();
			geometry = null;
			bitmapImage = image;
			ApplyImage(image);
			SetBodyWidth(image.PixelWidth);
			SetBodyHeight(image.PixelHeight);
		}
		else
		{
			geometry = null;
			UpdateTooltipText();
		}
	}

	/// <summary>
	/// Removes any path child, stretches the image over the whole border and drops the silver
	/// outline.
	/// </summary>
	private void ApplyImage(System.Windows.Media.Imaging.BitmapImage img)
	{
		border.Child = null;
		System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush(img);
		imageBrush.AlignmentY = System.Windows.Media.AlignmentY.Center;
		imageBrush.AlignmentX = System.Windows.Media.AlignmentX.Center;
		imageBrush.Stretch = System.Windows.Media.Stretch.Fill;
		imageBrush.TileMode = System.Windows.Media.TileMode.None;
		imageBrush.Freeze();
		border.Background = imageBrush;
		border.BorderThickness = new System.Windows.Thickness(0.0);
	}

	/// <summary>
	/// With Stretch.Fill the geometry scales to the border's size whatever coordinates the geometry
	/// text uses.
	/// </summary>
	private void ApplyGeometry(System.Windows.Media.Geometry geometry, System.Windows.Media.Color fillColor)
	{
		path.Data = geometry;
		System.Windows.Media.SolidColorBrush solidColorBrush = new System.Windows.Media.SolidColorBrush(fillColor);
		if (solidColorBrush.CanFreeze)
		{
			solidColorBrush.Freeze();
		}
		path.Fill = solidColorBrush;
		path.Stretch = System.Windows.Media.Stretch.Fill;
		border.Background = System.Windows.Media.Brushes.Transparent;
		border.BorderThickness = new System.Windows.Thickness(0.0);
		border.Child = path;
	}

	/// <summary>
	/// Sets a square body, then reapplies whichever content is current so it refills the new size.
	/// </summary>
	internal void SetSize(double newSize)
	{
		SetBodyWidth(newSize);
		SetBodyHeight(newSize);
		if (geometry != null)
		{
			ApplyGeometry(geometry, fillColor);
		}
		else if (bitmapImage != null)
		{
			ApplyImage(bitmapImage);
		}
	}

	/// <summary>
	/// The fill color is copied first so the geometry applied next uses it. Copying the image path
	/// last reruns UpdateShape, which still prefers valid geometry.
	/// </summary>
	internal override LabelElement CreateCopy()
	{
		ShapeLabelElement copy = new ShapeLabelElement();
		CopyStateTo(copy);
		copy.SetFillColor(GetFillColor());
		copy.SetGeometryData(GetGeometryData());
		copy.SetImagePath(GetImagePath());
		return copy;
	}

	/// <summary>
	/// Places the element from the LiteralItem's X and Y plus the origin, converted to pixels. It
	/// falls back to a 100x100 body when there is no geometry text and no existing image file.
	/// </summary>
	protected internal override void UpdateTooltipText()
	{
		base.UpdateTooltipText();
		Neodynamic.SDK.Printing.LiteralItem literalItem = GetItem() as Neodynamic.SDK.Printing.LiteralItem;
		if (literalItem == null)
		{
			return;
		}
		SetTranslationX(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(GetUnit(), literalItem.X + GetOriginX()));
		SetTranslationY(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(GetUnit(), literalItem.Y + GetOriginY()));
		if (string.IsNullOrWhiteSpace(geometryData))
		{
			if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
			{
				SetBodyWidth(100.0);
				SetBodyHeight(100.0);
			}
		}
		// The default geometry applies only when both geometry text and image path are empty; a
		// path to a missing file does not trigger it.
		bool useDefaultGeometry = string.IsNullOrWhiteSpace(geometryData) && string.IsNullOrEmpty(GetImagePath());
		if (!string.IsNullOrWhiteSpace(geometryData) || useDefaultGeometry)
		{
			try
			{
				// The default geometry text is fetched from EmbeddedStringLoader by its id.
				System.Windows.Media.Geometry parsedGeometry = System.Windows.Media.Geometry.Parse(useDefaultGeometry ? EmbeddedStringLoader.GetString(381639903) : geometryData);
				if (parsedGeometry.CanFreeze)
				{
					parsedGeometry.Freeze();
				}
				geometry = parsedGeometry;
				ApplyGeometry(parsedGeometry, fillColor);
			}
			catch
			{
				// A parse failure leaves the element without geometry rather than throwing.
				geometry = null;
			}
		}
		UpdateMarkers();
	}

	/// <summary>
	/// Returns a clone of the LiteralItem positioned at 0,0, leaving the element's own item
	/// unchanged; any other item type yields null.
	/// </summary>
	protected internal override Neodynamic.SDK.Printing.Item ToItemUnits(UnitType unit, int copiesCount)
	{
		if (GetItem() == null)
		{
			return null;
		}
		if (!(GetItem() is Neodynamic.SDK.Printing.LiteralItem))
		{
			return null;
		}
		Neodynamic.SDK.Printing.LiteralItem literalItem = (GetItem().Clone() as Neodynamic.SDK.Printing.LiteralItem);
		literalItem.X = 0.0;
		literalItem.Y = 0.0;
		return literalItem;
	}

	internal override ElementKind GetElementKind()
	{
		return ElementKind.Shape;
	}
}
/// <summary>
/// Holds three values built from byte arrays and checks a signature against a message using them.
/// </summary>
internal sealed class SignatureVerifier
{
	private l prime;

	private l generator;

	private l publicKey;

	public SignatureVerifier(byte[] prime, byte[] generator, byte[] publicKey)
	{
		Initialize(prime, generator, publicKey);
	}

	private void Initialize(byte[] primeBytes, byte[] generatorBytes, byte[] publicKeyBytes)
	{
		prime = new l(primeBytes);
		generator = new l(generatorBytes);
		publicKey = new l(publicKeyBytes);
	}

	/// <summary>
	/// The signature is split into two equal halves, r and s; with an odd length the final byte
	/// goes unused, so 65 bytes give two 32-byte halves.
	/// </summary>
	public bool VerifySignature(byte[] m, byte[] signature)
	{
		int num = signature.Length / 2;
		byte[] array = new byte[num];
		Array.Copy(signature, 0, array, 0, array.Length);
		byte[] array2 = new byte[num];
		Array.Copy(signature, num, array2, 0, array2.Length);
		l r = new l(array);
		l s = new l(array2);
		// Rejects the signature before any computation unless r is between 0 and prime exclusive,
		// s is above 0 and s + 1 is below prime.
		if (!((l)0L < r) || !(r < prime) || !((l)0L < s) || !(s + (l)1L < prime))
		{
			return false;
		}
		// The combined value is reduced by Mod and compared with the value derived from the
		// generator and the message.
		l left = Mod(publicKey.hg(r, prime) * r.hg(s, prime), prime);
		l right = generator.hg(new l(m), prime);
		return left == right;
	}

	/// <summary>
	/// A negative remainder is shifted up by one y so the result is not negative.
	/// </summary>
	private l Mod(l x, l y)
	{
		l val = x % y;
		if (val < (l)0L)
		{
			val += y;
		}
		return val;
	}
}
/// <summary>
/// Starts collapsed, so it stays invisible until its Visibility is changed; it snaps to device
/// pixels for a sharp 1-pixel outline.
/// </summary>
internal sealed class ColoredBorder : System.Windows.Controls.Border
{
	public ColoredBorder()
	{
		base.SnapsToDevicePixels = true;
		base.IsHitTestVisible = true;
		base.BorderThickness = new System.Windows.Thickness(1.0);
		base.Visibility = System.Windows.Visibility.Collapsed;
	}

	/// <summary>
	/// Both brushes are frozen; the radius rounds all four corners equally.
	/// </summary>
	public void SetColors(System.Windows.Media.Color fillColor, System.Windows.Media.Color borderColor, double radius)
	{
		System.Windows.Media.SolidColorBrush solidColorBrush = new System.Windows.Media.SolidColorBrush(fillColor);
		if (solidColorBrush.CanFreeze)
		{
			solidColorBrush.Freeze();
		}
		System.Windows.Media.SolidColorBrush solidColorBrush2 = new System.Windows.Media.SolidColorBrush(borderColor);
		if (solidColorBrush2.CanFreeze)
		{
			solidColorBrush2.Freeze();
		}
		base.Background = solidColorBrush;
		base.BorderBrush = solidColorBrush2;
		base.CornerRadius = new System.Windows.CornerRadius(radius);
	}

	/// <summary>
	/// Canvas.SetLeft and SetTop only position the border when its parent is a Canvas.
	/// </summary>
	public void SetPosition(double x, double y, double width, double height)
	{
		System.Windows.Controls.Canvas.SetLeft(this, x);
		System.Windows.Controls.Canvas.SetTop(this, y);
		base.Width = width;
		base.Height = height;
	}
}
internal sealed class ExpressionIcon : IconCanvasBase
{
	public ExpressionIcon()
		: base(500.0)
	{
		// The custom tooltip colors are applied only while no override icon text is set.
		if (string.IsNullOrWhiteSpace(ThermalLabelEditor.IconExpressionOverride))
		{
			System.Windows.Media.SolidColorBrush solidColorBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.MaxValue, 242, 230, byte.MaxValue));
			solidColorBrush.Freeze();
			System.Windows.Media.SolidColorBrush solidColorBrush2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.MaxValue, 217, 179, byte.MaxValue));
			solidColorBrush2.Freeze();
			System.Windows.Media.SolidColorBrush border = System.Windows.Media.Brushes.Black;
			GetToolTip().SetAllBrushes(solidColorBrush, solidColorBrush2, border);
		}
	}

	protected override byte[] GetImageBytes()
	{
		return Convert.FromBase64String(ThermalLabelEditor.IconExpression);
	}
}
internal sealed class PrintErrorIcon : IconCanvasBase
{
	public PrintErrorIcon()
		: base(200.0)
	{
		// Same rule as the expression icon: the red tooltip styling applies only while no override
		// text is set.
		if (string.IsNullOrWhiteSpace(ThermalLabelEditor.IconPrintAsResidentElementErrorOverride))
		{
			System.Windows.Media.SolidColorBrush solidColorBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.MaxValue, 252, 213, 213));
			solidColorBrush.Freeze();
			System.Windows.Media.SolidColorBrush solidColorBrush2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.MaxValue, byte.MaxValue, 151, 151));
			solidColorBrush2.Freeze();
			System.Windows.Media.SolidColorBrush solidColorBrush3 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.MaxValue, 204, 0, 0));
			solidColorBrush3.Freeze();
			GetToolTip().SetAllBrushes(solidColorBrush, solidColorBrush2, solidColorBrush3);
		}
	}

	protected override byte[] GetImageBytes()
	{
		return Convert.FromBase64String(ThermalLabelEditor.IconPrintAsResidentElementError);
	}
}
internal sealed class FileBytesReader
{
	internal static byte[] ReadFileBytes(string fileName)
	{
		return File.ReadAllBytes(fileName);
	}

	/// <summary>
	/// Reads a stream to its end. A value below 1 falls back to a 32768-byte initial buffer, and
	/// Read is called in a loop because it may return fewer bytes than asked.
	/// </summary>
	internal static byte[] ReadStreamBytes(Stream stream, int initialLength)
	{
		if (initialLength < 1)
		{
			initialLength = 32768;
		}
		int num = 0;
		byte[] array = new byte[initialLength];
		int count;
		while ((count = stream.Read(array, num, array.Length - num)) > 0)
		{
			num += count;
			// When the buffer is full, a single byte is probed to tell whether the stream has
			// ended; if it has, the full buffer is returned as is with no copy.
			if (num == array.Length)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					return array;
				}
				// Otherwise the buffer doubles and the probed byte is kept. With initialLength 4
				// and a 6-byte stream, it reads 4, probes the fifth, grows to 8, reads the sixth
				// and returns a trimmed 6-byte copy.
				byte[] array2 = new byte[array.Length * 2];
				Array.Copy(array, array2, array.Length);
				array2[num] = (byte)num2;
				array = array2;
				num++;
			}
		}
		byte[] array3 = new byte[num];
		Array.Copy(array, array3, num);
		return array3;
	}
}
