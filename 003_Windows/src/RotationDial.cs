/*
 * Draws a dashed selection frame with eight sizing handles, a rotate handle and two size labels,
 * and turns the whole frame about its center. The constructor builds every child once, and the
 * setters change only angle, colors, visibility and text. SetAngle counter-rotates the sizing
 * handles so they stay upright while the frame turns. UpdateLabelPositions keeps the labels
 * outside the frame whenever the grid or either label changes size.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// A 3x3 grid in which every child spans all cells, so each child places itself only by its
/// alignment and margins.
/// </summary>
internal class RotationDial : Grid
{
	/// <summary>
	/// The single transform that turns the whole dial; GetAngle and SetAngle read and write its
	/// Angle.
	/// </summary>
	private RotateTransform rotateTransform = new RotateTransform();
	private TranslateTransform verticalLabelTransform = new TranslateTransform();
	private TranslateTransform horizontalLabelTransform = new TranslateTransform();
	private Color handleFillColor = Color.FromArgb(byte.MaxValue, 0, byte.MaxValue, 0);
	private Color handleHoverColor = Color.FromArgb(byte.MaxValue, byte.MaxValue, 0, 0);
	private double handleStrokeThickness = 1.0;
	private Rectangle frameRectangle = new Rectangle();
	private ShapeCanvas topLeftHandle = new ShapeCanvas();
	private ShapeCanvas topRightHandle = new ShapeCanvas();
	private ShapeCanvas bottomRightHandle = new ShapeCanvas();
	private ShapeCanvas bottomLeftHandle = new ShapeCanvas();
	private ShapeCanvas middleLeftHandle = new ShapeCanvas();
	private ShapeCanvas topCenterHandle = new ShapeCanvas();
	private ShapeCanvas middleRightHandle = new ShapeCanvas();
	private ShapeCanvas bottomCenterHandle = new ShapeCanvas();
	private StrokeFillEllipse rotateHandle = new StrokeFillEllipse();
	private double rotateHandleSize = 10.0;
	private double handleSize = 8.0;
	private System.Windows.Controls.TextBlock horizontalLabel = new System.Windows.Controls.TextBlock();
	private System.Windows.Controls.TextBlock verticalLabel = new System.Windows.Controls.TextBlock();
	private Canvas labelCanvas = new Canvas();
	/// <summary>
	/// Flag read by IsRotateHandleVisible; only SetRotateHandleVisible writes it.
	/// </summary>
	private bool rotateHandleVisible = true;

	public RotationDial()
	{
		SnapsToDevicePixels = true;
		// Starts Hidden, so the dial takes part in layout but draws nothing until made visible.
		base.Visibility = Visibility.Hidden;
		InitializeLayout();
		// Rotation is about the center of the dial, so turning it does not shift its middle.
		base.RenderTransformOrigin = new Point(0.5, 0.5);
		base.RenderTransform = rotateTransform;
		verticalLabel.RenderTransform = verticalLabelTransform;
		horizontalLabel.RenderTransform = horizontalLabelTransform;
		horizontalLabel.SizeChanged += OnHorizontalLabelSizeChanged;
		verticalLabel.SizeChanged += OnVerticalLabelSizeChanged;
	}

	/// <summary>
	/// Adds the frame, then the handles, then the label canvas. Later children draw on top, so the
	/// labels are above the handles and the handles above the frame.
	/// </summary>
	private void InitializeLayout()
	{
		// The GUID with its dashes removed names the grid and is added to every handle's element
		// name, so each dial's handles get distinct names.
		string text = Guid.NewGuid().ToString().Replace("-", string.Empty);
		base.Name = "grd" + text;
		base.RowDefinitions.Add(new RowDefinition());
		base.RowDefinitions.Add(new RowDefinition());
		base.RowDefinitions.Add(new RowDefinition());
		base.ColumnDefinitions.Add(new ColumnDefinition());
		base.ColumnDefinitions.Add(new ColumnDefinition());
		base.ColumnDefinitions.Add(new ColumnDefinition());
		frameRectangle.Stroke = Brushes.Black;
		frameRectangle.StrokeThickness = 1.0;
		DoubleCollection doubleCollection = new DoubleCollection();
		doubleCollection.Add(5.0);
		doubleCollection.Add(5.0);
		frameRectangle.StrokeDashArray = doubleCollection;
		Grid.SetRowSpan(frameRectangle, 3);
		Grid.SetColumnSpan(frameRectangle, 3);
		base.Children.Add(frameRectangle);
		topLeftHandle.Width = handleSize;
		topLeftHandle.Height = handleSize;
		// A margin of minus half the handle size puts the handle's center on the frame edge: an
		// 8-unit handle spans from -4 to +4 around its corner.
		topLeftHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		topLeftHandle.SetStrokeThickness(handleStrokeThickness);
		topLeftHandle.SetFillColor(handleFillColor);
		topLeftHandle.SetHoverFillColor(handleHoverColor);
		topLeftHandle.HorizontalAlignment = HorizontalAlignment.Left;
		topLeftHandle.VerticalAlignment = VerticalAlignment.Top;
		// Each handle's name is a PrefixChecks value plus the suffix. SetHandleVisibility matches
		// the same PrefixChecks values to pick the handle.
		topLeftHandle.SetElementName(PrefixChecks.EncodedSettingTwo + "_" + text);
		Grid.SetRowSpan(topLeftHandle, 3);
		Grid.SetColumnSpan(topLeftHandle, 3);
		base.Children.Add(topLeftHandle);
		topCenterHandle.Width = handleSize;
		topCenterHandle.Height = handleSize;
		topCenterHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		topCenterHandle.SetStrokeThickness(handleStrokeThickness);
		topCenterHandle.SetFillColor(handleFillColor);
		topCenterHandle.SetHoverFillColor(handleHoverColor);
		topCenterHandle.HorizontalAlignment = HorizontalAlignment.Center;
		topCenterHandle.VerticalAlignment = VerticalAlignment.Top;
		topCenterHandle.SetElementName(PrefixChecks.EncodedSettingThree + "_" + text);
		Grid.SetRowSpan(topCenterHandle, 3);
		Grid.SetColumnSpan(topCenterHandle, 3);
		base.Children.Add(topCenterHandle);
		middleLeftHandle.Width = handleSize;
		middleLeftHandle.Height = handleSize;
		middleLeftHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		middleLeftHandle.SetStrokeThickness(handleStrokeThickness);
		middleLeftHandle.SetFillColor(handleFillColor);
		middleLeftHandle.SetHoverFillColor(handleHoverColor);
		middleLeftHandle.HorizontalAlignment = HorizontalAlignment.Left;
		middleLeftHandle.VerticalAlignment = VerticalAlignment.Center;
		middleLeftHandle.SetElementName(PrefixChecks.EncodedSettingNine + "_" + text);
		Grid.SetRowSpan(middleLeftHandle, 3);
		Grid.SetColumnSpan(middleLeftHandle, 3);
		base.Children.Add(middleLeftHandle);
		topRightHandle.Width = handleSize;
		topRightHandle.Height = handleSize;
		topRightHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		topRightHandle.SetStrokeThickness(handleStrokeThickness);
		topRightHandle.SetFillColor(handleFillColor);
		topRightHandle.SetHoverFillColor(handleHoverColor);
		topRightHandle.HorizontalAlignment = HorizontalAlignment.Right;
		topRightHandle.VerticalAlignment = VerticalAlignment.Top;
		topRightHandle.SetElementName(PrefixChecks.EncodedSettingFour + "_" + text);
		Grid.SetRowSpan(topRightHandle, 3);
		Grid.SetColumnSpan(topRightHandle, 3);
		base.Children.Add(topRightHandle);
		bottomLeftHandle.Width = handleSize;
		bottomLeftHandle.Height = handleSize;
		bottomLeftHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		bottomLeftHandle.SetStrokeThickness(handleStrokeThickness);
		bottomLeftHandle.SetFillColor(handleFillColor);
		bottomLeftHandle.SetHoverFillColor(handleHoverColor);
		bottomLeftHandle.HorizontalAlignment = HorizontalAlignment.Left;
		bottomLeftHandle.VerticalAlignment = VerticalAlignment.Bottom;
		bottomLeftHandle.SetElementName(PrefixChecks.EncodedSettingEight + "_" + text);
		Grid.SetRowSpan(bottomLeftHandle, 3);
		Grid.SetColumnSpan(bottomLeftHandle, 3);
		base.Children.Add(bottomLeftHandle);
		middleRightHandle.Width = handleSize;
		middleRightHandle.Height = handleSize;
		middleRightHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		middleRightHandle.SetStrokeThickness(handleStrokeThickness);
		middleRightHandle.SetFillColor(handleFillColor);
		middleRightHandle.SetHoverFillColor(handleHoverColor);
		middleRightHandle.HorizontalAlignment = HorizontalAlignment.Right;
		middleRightHandle.VerticalAlignment = VerticalAlignment.Center;
		middleRightHandle.SetElementName(PrefixChecks.EncodedSettingFive + "_" + text);
		Grid.SetRowSpan(middleRightHandle, 3);
		Grid.SetColumnSpan(middleRightHandle, 3);
		base.Children.Add(middleRightHandle);
		bottomCenterHandle.Width = handleSize;
		bottomCenterHandle.Height = handleSize;
		bottomCenterHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		bottomCenterHandle.SetStrokeThickness(handleStrokeThickness);
		bottomCenterHandle.SetFillColor(handleFillColor);
		bottomCenterHandle.SetHoverFillColor(handleHoverColor);
		bottomCenterHandle.HorizontalAlignment = HorizontalAlignment.Center;
		bottomCenterHandle.VerticalAlignment = VerticalAlignment.Bottom;
		bottomCenterHandle.SetElementName(PrefixChecks.EncodedSettingSeven + "_" + text);
		Grid.SetRowSpan(bottomCenterHandle, 3);
		Grid.SetColumnSpan(bottomCenterHandle, 3);
		base.Children.Add(bottomCenterHandle);
		bottomRightHandle.Width = handleSize;
		bottomRightHandle.Height = handleSize;
		bottomRightHandle.Margin = new Thickness((0.0 - handleSize) / 2.0);
		bottomRightHandle.SetStrokeThickness(handleStrokeThickness);
		bottomRightHandle.SetFillColor(handleFillColor);
		bottomRightHandle.SetHoverFillColor(handleHoverColor);
		bottomRightHandle.HorizontalAlignment = HorizontalAlignment.Right;
		bottomRightHandle.VerticalAlignment = VerticalAlignment.Bottom;
		bottomRightHandle.SetElementName(PrefixChecks.EncodedSettingSix + "_" + text);
		Grid.SetRowSpan(bottomRightHandle, 3);
		Grid.SetColumnSpan(bottomRightHandle, 3);
		base.Children.Add(bottomRightHandle);
		rotateHandle.Width = rotateHandleSize;
		rotateHandle.Height = rotateHandleSize;
		// A margin of three times the rotate handle size, taken negative: with top alignment the
		// 10-unit ellipse sits from -30 to -20 above the frame. The equal left and right margins
		// keep it centered.
		rotateHandle.Margin = new Thickness((0.0 - rotateHandleSize) * 3.0);
		rotateHandle.SetStrokeThickness(handleStrokeThickness);
		rotateHandle.SetFillColor(handleFillColor);
		rotateHandle.SetHoverFillColor(handleHoverColor);
		rotateHandle.HorizontalAlignment = HorizontalAlignment.Center;
		rotateHandle.VerticalAlignment = VerticalAlignment.Top;
		rotateHandle.SetElementName(PrefixChecks.EncodedSettingTen + "_" + text);
		Grid.SetRowSpan(rotateHandle, 3);
		Grid.SetColumnSpan(rotateHandle, 3);
		base.Children.Add(rotateHandle);
		horizontalLabel.FontSize = 11.0;
		horizontalLabel.FontFamily = new FontFamily("Segoe UI");
		horizontalLabel.TextTrimming = TextTrimming.None;
		labelCanvas.Children.Add(horizontalLabel);
		verticalLabel.FontSize = 11.0;
		verticalLabel.FontFamily = new FontFamily("Segoe UI");
		verticalLabel.TextTrimming = TextTrimming.None;
		// The vertical label is turned 270 degrees in layout, so it reads bottom to top along the
		// left edge.
		TransformGroup transformGroup = new TransformGroup();
		RotateTransform rotateTransform = new RotateTransform(270.0);
		transformGroup.Children.Add(rotateTransform);
		verticalLabel.LayoutTransform = transformGroup;
		labelCanvas.Children.Add(verticalLabel);
		Grid.SetRowSpan(labelCanvas, 3);
		Grid.SetColumnSpan(labelCanvas, 3);
		base.Children.Add(labelCanvas);
	}

	/// <summary>
	/// Labels are placed from the dial's actual size, so they are placed again each time the grid
	/// is resized.
	/// </summary>
	protected override void OnRenderSizeChanged(SizeChangedInfo e)
	{
		base.OnRenderSizeChanged(e);
		UpdateLabelPositions();
	}

	/// <summary>
	/// Centers the horizontal label over the frame and the vertical label beside it, each 3.5 units
	/// outside. Example: a 200-wide dial with a 40-wide label gives X = 80. A 15-high label gives Y
	/// = -18.5.
	/// </summary>
	private void UpdateLabelPositions()
	{
		horizontalLabelTransform.X = (base.ActualWidth - horizontalLabel.ActualWidth) / 2.0;
		horizontalLabelTransform.Y = 0.0 - (horizontalLabel.ActualHeight + 3.5);
		// The vertical label's ActualHeight is used as its horizontal extent and its ActualWidth
		// as its vertical extent, to match the 270-degree turn.
		verticalLabelTransform.X = 0.0 - (verticalLabel.ActualHeight + 3.5);
		verticalLabelTransform.Y = (base.ActualHeight - verticalLabel.ActualWidth) / 2.0;
	}

	/// <summary>
	/// Both labels get the same font, size and brush. The brush is frozen once it is freezable, so
	/// it is made read-only before being shared.
	/// </summary>
	internal void ApplyFont(FontFamily fontFamily, double fontSize, Color foreground)
	{
		SolidColorBrush solidColorBrush = new SolidColorBrush(foreground);
		if (solidColorBrush.CanFreeze)
		{
			solidColorBrush.Freeze();
		}
		horizontalLabel.FontFamily = (verticalLabel.FontFamily = fontFamily);
		horizontalLabel.FontSize = (verticalLabel.FontSize = fontSize);
		horizontalLabel.Foreground = (verticalLabel.Foreground = solidColorBrush);
	}

	public double GetAngle()
	{
		return rotateTransform.Angle;
	}

	/// <summary>
	/// Only the angle is stored. The grid's rotation comes from the RenderTransform set in the
	/// constructor.
	/// </summary>
	public void SetAngle(double rotationAngle)
	{
		rotateTransform.Angle = rotationAngle;
		// The inverse rotation cancels the dial's turn on each sizing handle, so the square
		// handles stay screen-aligned. The rotate handle gets no counter-rotation.
		MatrixTransform renderTransform = rotateTransform.Inverse as MatrixTransform;
		bottomCenterHandle.RenderTransform = renderTransform;
		bottomLeftHandle.RenderTransform = renderTransform;
		bottomRightHandle.RenderTransform = renderTransform;
		middleLeftHandle.RenderTransform = renderTransform;
		middleRightHandle.RenderTransform = renderTransform;
		topCenterHandle.RenderTransform = renderTransform;
		topLeftHandle.RenderTransform = renderTransform;
		topRightHandle.RenderTransform = renderTransform;
		// Each sizing handle also keeps the angle through SetTag; the rotate handle does not.
		bottomCenterHandle.SetTag(rotationAngle);
		bottomLeftHandle.SetTag(rotationAngle);
		bottomRightHandle.SetTag(rotationAngle);
		middleLeftHandle.SetTag(rotationAngle);
		middleRightHandle.SetTag(rotationAngle);
		topCenterHandle.SetTag(rotationAngle);
		topLeftHandle.SetTag(rotationAngle);
		topRightHandle.SetTag(rotationAngle);
	}

	/// <summary>
	/// Matches handleName against the PrefixChecks values given to the handles in InitializeLayout.
	/// An unknown name changes nothing.
	/// </summary>
	public void SetHandleVisibility(string handleName, bool visible)
	{
		if (handleName == PrefixChecks.EncodedSettingTen)
		{
			// This branch sets the rotate handle's visibility directly and leaves
			// rotateHandleVisible unchanged, so IsRotateHandleVisible can then disagree with what
			// is shown.
			rotateHandle.Visibility = ((!visible) ? Visibility.Hidden : Visibility.Visible);
		}
		else if (handleName == PrefixChecks.EncodedSettingSeven)
		{
			bottomCenterHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
		else if (handleName == PrefixChecks.EncodedSettingEight)
		{
			bottomLeftHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
		else if (handleName == PrefixChecks.EncodedSettingSix)
		{
			bottomRightHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
		else if (handleName == PrefixChecks.EncodedSettingNine)
		{
			middleLeftHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
		else if (handleName == PrefixChecks.EncodedSettingFive)
		{
			middleRightHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
		else if (handleName == PrefixChecks.EncodedSettingThree)
		{
			topCenterHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
		else if (handleName == PrefixChecks.EncodedSettingTwo)
		{
			topLeftHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
		else if (handleName == PrefixChecks.EncodedSettingFour)
		{
			topRightHandle.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);
		}
	}

	/// <summary>
	/// Recolors every child of type ShapeCanvas or StrokeFillEllipse, which covers the eight sizing
	/// handles and the rotate handle. The label canvas and the frame are skipped by the type
	/// checks.
	/// </summary>
	public void SetHandleColors(Color fillColor, Color hoverFillColor, Color strokeColor, Color frameColor)
	{
		foreach (UIElement child in base.Children)
		{
			if (child is ShapeCanvas)
			{
				((ShapeCanvas)child).SetFillColor(fillColor);
				((ShapeCanvas)child).SetHoverFillColor(hoverFillColor);
				((ShapeCanvas)child).SetStrokeColor(strokeColor);
			}
			else if (child is StrokeFillEllipse)
			{
				((StrokeFillEllipse)child).SetFillColor(fillColor);
				((StrokeFillEllipse)child).SetHoverFillColor(hoverFillColor);
				((StrokeFillEllipse)child).SetStrokeColor(strokeColor);
			}
		}
		// The frame stroke is a new unfrozen brush each call; its 5-on, 5-off dash pattern stays
		// as set in InitializeLayout.
		frameRectangle.Stroke = new SolidColorBrush(frameColor);
	}

	public bool IsRotateHandleVisible()
	{
		return rotateHandleVisible;
	}

	/// <summary>
	/// Keeps the flag and the rotate handle's visibility in step. Hidden still reserves layout
	/// space.
	/// </summary>
	public void SetRotateHandleVisible(bool visible)
	{
		rotateHandleVisible = visible;
		if (rotateHandleVisible)
		{
			rotateHandle.Visibility = Visibility.Visible;
		}
		else
		{
			rotateHandle.Visibility = Visibility.Hidden;
		}
	}

	/// <summary>
	/// Both texts go through ElementBrushes.Decorate before display. The new text changes label
	/// size, which raises the SizeChanged handlers and repositions the labels.
	/// </summary>
	public void SetLabels(string horizontalText, string verticalText)
	{
		horizontalLabel.Text = ElementBrushes.Decorate(horizontalText);
		verticalLabel.Text = ElementBrushes.Decorate(verticalText);
	}

	/// <summary>
	/// Both labels share one setting. Hidden keeps their size, so positions stay valid while they
	/// are not drawn.
	/// </summary>
	internal void SetLabelsVisible(bool visible)
	{
		Visibility visibility = ((!visible) ? Visibility.Hidden : Visibility.Visible);
		verticalLabel.Visibility = visibility;
		horizontalLabel.Visibility = visibility;
	}

	/// <summary>
	/// Moves only the dashed frame. The handles keep their alignment to the grid's own bounds.
	/// </summary>
	protected void SetFrameMargin(Thickness margin)
	{
		frameRectangle.Margin = margin;
	}

	/// <summary>
	/// Needed because the label's ActualWidth is known only after it measures new text or font; the
	/// dial's size alone would not trigger repositioning.
	/// </summary>
	private void OnHorizontalLabelSizeChanged(object sender, SizeChangedEventArgs e)
	{
		UpdateLabelPositions();
	}

	private void OnVerticalLabelSizeChanged(object sender, SizeChangedEventArgs e)
	{
		UpdateLabelPositions();
	}
}
