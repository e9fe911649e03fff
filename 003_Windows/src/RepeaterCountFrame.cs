/*
 * Draws a repeater element on a label design surface: a dashed, translucent frame with a count
 * label beside it, kept in step with a RepeaterItem from the label SDK. Supporting types are also
 * here: a light-gray outline brush helper, a hosted-WPF container that updates child window state
 * when its enabled state changes, event args carrying a Skia surface, a mutable print-job holder,
 * and an icon canvas with tooltip colours. RepeaterCountFrame redraws through OnFrameSizeChanged
 * whenever its size, stroke colour or bound item changes. ToItemUnits turns its pixel geometry
 * back into a cloned item in output units.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using SkiaSharp;
using Color = System.Windows.Media.Color;

internal class ElementBrushes
{
    /// <summary>
    /// Returns a brush that paints only the outline of a sizeX by sizeY rectangle, with a 1-unit
    /// light-gray pen and no fill, since the GeometryDrawing gets a null brush.
    /// </summary>
    internal static Brush CreateBorderBrush(double sizeX, double sizeY)
    {
        RectangleGeometry rg = new RectangleGeometry(new Rect(0, 0, sizeX, sizeY));
        return new DrawingBrush(new GeometryDrawing(null, new Pen() { Thickness = 1, Brush = Brushes.LightGray }, rg));
    }

    internal static string Decorate(string name)
    {
        // Puts the given name between two embedded strings; a null name is treated as empty by
        // string concatenation.
        return EmbeddedStringLoader.GetString(381637246) + name + EmbeddedStringLoader.GetString(381637225);
    }
}

internal partial class WindowElementHost : System.Windows.Forms.Integration.ElementHost
{
    [DllImport("user32.dll")]
    private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

    [DllImport("user32.dll")]
    private static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
    /// <summary>
    /// Child window states are updated before the base handler runs, so Enabled listeners see the
    /// children already changed.
    /// </summary>
    protected override void OnEnabledChanged(EventArgs e)
    {
        UpdateChildWindowsEnabled();
        base.OnEnabledChanged(e);
    }
}

internal class RepeaterCountFrame : LabelElement
{

    private System.Windows.Shapes.Rectangle frameRectangle = new System.Windows.Shapes.Rectangle();
    private System.Windows.Controls.Label countLabel = null;
    private System.Windows.Shapes.Line tickLine = null;
    private System.Windows.Shapes.Line sideLine = null;

    private Border frameBorder = new Border();
    private TranslateTransform labelTransform = new TranslateTransform();
    private RepeaterItem repeaterItem = null;
    private Color strokeColor = Colors.DeepSkyBlue;
    private Brush accentBrush = Brushes.DeepSkyBlue;

    public RepeaterCountFrame()
    {
        // The border, rectangle, count label and both lines all get this one generated name, and
        // SetBodyName later renames the border and rectangle together.
        frameRectangle = new System.Windows.Shapes.Rectangle
        {
            Name = CreateUniqueId()
        };
        frameBorder.BorderBrush = Brushes.Transparent;
        frameBorder.Child = frameRectangle;
        frameBorder.Name = frameRectangle.Name;
        Body = frameBorder;

        this.Children.Add(frameBorder);


        // A {1, 1} dash array with flat caps gives an even dotted outline; both lines below copy
        // these settings when they are created.
        frameRectangle.StrokeDashArray = new DoubleCollection() { 1, 1 };
        frameRectangle.StrokeDashCap = PenLineCap.Flat;
        frameRectangle.StrokeThickness = 1;


        countLabel = new System.Windows.Controls.Label
        {
            Name = frameRectangle.Name,
            FontSize = 12,
            FontFamily = new FontFamily(EmbeddedStringLoader.GetString(381636639)),
            FontWeight = FontWeights.Bold
        };

        this.Children.Add(countLabel);

        // The tick and side lines start hidden, and nothing here makes them visible;
        // OnFrameSizeChanged only sets their positions.
        tickLine = new Line
        {
            Name = frameRectangle.Name,
            Stroke = frameRectangle.Stroke,
            StrokeThickness = frameRectangle.StrokeThickness,
            StrokeDashArray = frameRectangle.StrokeDashArray,
            StrokeDashCap = frameRectangle.StrokeDashCap,
            Visibility = Visibility.Hidden
        };
        this.Children.Add(tickLine);

        sideLine = new Line
        {
            Name = frameRectangle.Name,
            Stroke = frameRectangle.Stroke,
            StrokeThickness = frameRectangle.StrokeThickness,
            StrokeDashArray = frameRectangle.StrokeDashArray,
            StrokeDashCap = frameRectangle.StrokeDashCap,
            Visibility = Visibility.Hidden
        };
        this.Children.Add(sideLine);

        // The label is positioned only through this transform, which OnFrameSizeChanged moves to
        // the frame's right edge.
        countLabel.RenderTransform = labelTransform;

        //zOrder ctrls
        this.Children.Add(Outline);
        // The markers are added after the frame parts so that, as later panel children, they draw
        // on top of the frame.
        this.Children.Add(DataFieldMarker);
        this.Children.Add(LockedMarker);
        this.Children.Add(EditableMarker);
        this.Children.Add(ExpressionMarker);
        this.Children.Add(VisibleMarker);
        this.Children.Add(CommentsMarker);

        this.SizeChanged += OnFrameSizeChanged;


    }

    internal Color GetStrokeColor()
    {
        return strokeColor;
    }

    internal void SetStrokeColor(Color color)
    {
        strokeColor = color;
        // The handler ignores sender and args, so calling it with nulls simply reruns the layout
        // with the new colour.
        OnFrameSizeChanged(null, null);
    }

    /// <summary>
    /// Rebuilds the colours, the line positions and the label text from the current size and
    /// repeater item. It runs on every size change and after SetStrokeColor and SetItem.
    /// </summary>
    private void OnFrameSizeChanged(object sender, SizeChangedEventArgs e)
    {
        //init
        double cy = 0;

        frameRectangle.Stroke = new SolidColorBrush(strokeColor);
        // The fill keeps the stroke's RGB with alpha 0x40, about 25% opacity, so content under the
        // frame stays visible.
        frameRectangle.Fill = new SolidColorBrush(Color.FromArgb(0x40, strokeColor.R, strokeColor.G, strokeColor.B));
        countLabel.Foreground = frameRectangle.Stroke;

        // Half the stroke thickness (0.5 for a 1-unit stroke) keeps the horizontal tick from being
        // clipped at the top edge.
        cy = tickLine.Y2 = tickLine.StrokeThickness / 2;
        tickLine.Y1 = cy;
        tickLine.X1 = this.ActualWidth;
        // The tick runs 9 pixels to the right of the frame, and the side line drops from its end
        // to the bottom, inset by half a stroke.
        tickLine.X2 = tickLine.X1 + 9;
        sideLine.Y1 = tickLine.Y1;
        sideLine.X1 = tickLine.X2;
        sideLine.X2 = tickLine.X2;
        sideLine.Y2 = this.ActualHeight - tickLine.StrokeThickness / 2;
        countLabel.Content = string.Empty;



        var f = EmbeddedStringLoader.GetString(381633216);
        var fSi = FontUtils.MeasureTextSize(f, countLabel.FontFamily, countLabel.FontStyle, countLabel.FontWeight, countLabel.FontStretch, countLabel.FontSize);
        labelTransform.X = this.ActualWidth;
        // Moving the label up by half a text line centres its first line on the tick.
        labelTransform.Y = -fSi.Height / 2;

        //calculate the number of items to repeat
        int numOfItems = repeaterItem != null ? (repeaterItem.Count > 0 ? repeaterItem.Count : 0) : 0;

        if (this.ActualHeight < fSi.Height)
        {
            countLabel.Content = f + (numOfItems > 0 ? numOfItems.ToString() : EmbeddedStringLoader.GetString(381633279));
        }
        else
        {
            // One line of text is added for each text-line height that fits, counting a line at i
            // == 0, and only the first line carries the count. For example, with ActualHeight 50
            // and a line height of 16, i takes the values 0, 16, 32 and 48, giving four lines.
            for (double i = 0; i <= this.ActualHeight; i += fSi.Height)
            {
                countLabel.Content = countLabel.Content?.ToString() + f + ((i == 0) ? (numOfItems > 0 ? numOfItems.ToString() : EmbeddedStringLoader.GetString(381633279)) : string.Empty) + Environment.NewLine;
            }
        }
    }

    internal Brush GetAccentBrush()
    {
        return accentBrush;
    }

    internal void SetAccentBrush(Brush brush)
    {
        // These brushes last only until the next OnFrameSizeChanged, which sets the stroke and
        // foreground from strokeColor again.
        accentBrush = brush;
        countLabel.Foreground = accentBrush;
        frameRectangle.Stroke = accentBrush;
    }

    internal override string GetBodyName()
    {
        return base.GetBodyName();
    }

    internal override void SetBodyName(string value)
    {
        frameBorder.Name = value;
        frameRectangle.Name = frameBorder.Name;
    }

    protected override void RaisePropertyChanged(LabelElement element, string name)
    {
        base.RaisePropertyChanged(element, name);
    }

    internal override double GetRotationAngle()
    {
        return base.GetRotationAngle();

    }

    internal override void SetRotationAngle(double value)
    {
        base.SetRotationAngle(value);
    }

    protected internal override Item GetItem()
    {
        return base.GetItem();
    }

    protected internal override void SetItem(Item item)
    {
        // A non-repeater item leaves repeaterItem null, so the count falls back to 0, and the
        // redraw shows the new count at once.
        base.SetItem(item);

        repeaterItem = null;
        repeaterItem = GetItem() as RepeaterItem;
        OnFrameSizeChanged(null, null);

    }

    internal override LabelElement CreateCopy()
    {
        RepeaterCountFrame clone = new RepeaterCountFrame();
        CopyStateTo(clone);
        return clone;
    }

    /// <summary>
    /// Copies position, size, rotation and visibility from the bound RepeaterItem onto the element.
    /// When the item is not a RepeaterItem, only the base tooltip update runs.
    /// </summary>
    protected internal override void UpdateTooltipText()
    {
        RepeaterItem barcodeStaticItem = null;
        base.UpdateTooltipText();
        if (GetItem() is RepeaterItem)
        {
            barcodeStaticItem = (GetItem() as RepeaterItem);
        }

        //handle resizing and roataion
        if (barcodeStaticItem != null)
        {
            SetRotationAngle(barcodeStaticItem.RotationAngle);

            if (GetRotationAngle() != 0)
            {
                Rect rotBounds = RotationMath.GetRotatedBounds(new Rect(barcodeStaticItem.X, barcodeStaticItem.Y, (double)barcodeStaticItem.Width, (double)barcodeStaticItem.Height), (double)barcodeStaticItem.RotationAngle);

                // When rotated, the translation moves by half the difference between the rotated
                // bounds and the item's own size. For example, a 2×1 item whose bounds become 1×2
                // moves by −0.5 in X and +0.5 in Y.
                this.SetTranslationX(UnitUtils.ToPixels(GetUnit(), (barcodeStaticItem.X + GetOriginX()) + (rotBounds.Width - barcodeStaticItem.Width) / 2));
                this.SetTranslationY(UnitUtils.ToPixels(GetUnit(), (barcodeStaticItem.Y + GetOriginY()) + (rotBounds.Height - barcodeStaticItem.Height) / 2));
            }
            else
            {
                this.SetTranslationX(UnitUtils.ToPixels(GetUnit(), (barcodeStaticItem.X + GetOriginX())));
                this.SetTranslationY(UnitUtils.ToPixels(GetUnit(), (barcodeStaticItem.Y + GetOriginY())));

            }

            // Width and height stay unrotated; the rotation itself is applied through
            // SetRotationAngle.
            this.SetBodyWidth(UnitUtils.ToPixels(GetUnit(), barcodeStaticItem.Width));
            SetBodyHeight(UnitUtils.ToPixels(GetUnit(), barcodeStaticItem.Height));

            this.countLabel.Foreground = this.accentBrush;
            this.frameRectangle.Stroke = this.accentBrush;
            this.frameRectangle.Visibility = (this.GetItem().Visible ? Visibility.Visible : Visibility.Collapsed);
            UpdateMarkers();
        }
    }

    /// <summary>
    /// Returns a clone of the bound RepeaterItem with geometry taken from the element's pixel
    /// state, converted to outputUnitType and rounded for outputDpi, or null when no RepeaterItem
    /// is bound. Cloning keeps the bound item unchanged, although the element's own angle is
    /// snapped as a side effect.
    /// </summary>
    protected internal override Item ToItemUnits(UnitType outputUnitType, int outputDpi)
    {
        if (GetItem() != null && (GetItem() as RepeaterItem) != null)
        {

            RepeaterItem barcodeStaticItem = ((GetItem()).Clone() as RepeaterItem);

            double angle = NormalizeAngle(GetRotationAngle());

            //round angle to 0, 90, 180 and 270
            if ((angle % 90) != 0)
            {
                // Snaps to the nearest quarter turn, with each boundary going to the lower range.
                // For example, 100 gives 90 and 135 gives 90, while 30 and 350 fall through to 0.
                if (angle > 45 && angle <= 135)
                    angle = 90;
                else if (angle > 135 && angle <= 225)
                    angle = 180;
                else if (angle > 225 && angle <= 315)
                    angle = 270;
                else
                    angle = 0;
            }

            SetRotationAngle(angle);

            barcodeStaticItem.RotationAngle = (int)(angle);

            // At 90 or 270 the item position is taken from the rotated bounds of the pixel
            // rectangle rather than the raw translation, which mirrors the offset applied in
            // UpdateTooltipText.
            if (angle == 90 || angle == 270)
            {
                Rect modifiedBounds = RotationMath.GetRotatedBounds(new Rect(this.GetTranslationX(), this.GetTranslationY(), this.GetBodyWidth(), this.GetBodyHeight()), (double)angle);
                // The result is converted to output units, the origin is subtracted, and the value
                // is rounded to the precision tied to outputDpi.
                barcodeStaticItem.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(modifiedBounds.X, outputUnitType) - this.GetOriginX(), outputDpi);
                barcodeStaticItem.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(modifiedBounds.Y, outputUnitType) - this.GetOriginY(), outputDpi);
            }
            else
            {
                barcodeStaticItem.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationX(), outputUnitType) - this.GetOriginX(), outputDpi);
                barcodeStaticItem.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationY(), outputUnitType) - this.GetOriginY(), outputDpi);
            }

            barcodeStaticItem.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyWidth(), outputUnitType), outputDpi);
            barcodeStaticItem.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyHeight(), outputUnitType), outputDpi);

            return barcodeStaticItem;

        }

        return null;
    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.RepeaterField;
    }
}

/// <summary>
/// Carries a Skia surface and its image info; the setters are private, so both are fixed once the
/// object is built.
/// </summary>
internal class SurfaceEventArgs : EventArgs
{
    private SKSurface surface;
    private SKImageInfo imageInfo;
    public SurfaceEventArgs(SKSurface surface, SKImageInfo imageInfo)
    {
        SetSurface(surface);
        SetImageInfo(imageInfo);
    }

    public SKSurface GetSurface()
    {
        return surface;
    }

    private void SetSurface(SKSurface value)
    {
        surface = value;
    }

    public SKImageInfo GetImageInfo()
    {
        return imageInfo;
    }

    private void SetImageInfo(SKImageInfo value)
    {
        imageInfo = value;
    }
}

/// <summary>
/// Mutable state for one print job: target names, page order, the label document, per-device
/// entries and output settings.
/// </summary>
internal class PrintBatch
{
    internal string[] labelNames = null;
    internal int[] pageOrder = null;
    internal LabelDocument document = new LabelDocument();
    internal List<PrintItemState> entries = new List<PrintItemState>();
    internal Rotate rotation;
    internal int copies = 1;
    internal Neodynamic.Windows.ThermalLabelEditor.DuplexSide duplexSide;
    internal string[] fieldNames;

    public PrintBatch()
    {

    }

    /// <summary>
    /// Clears only the entries, labelNames and pageOrder; the document, rotation, copies,
    /// duplexSide and fieldNames keep their values.
    /// </summary>
    internal void Reset()
    {
        entries.Clear();
        labelNames = null;
        pageOrder = null;
    }

    /// <summary>
    /// A linear, case-sensitive search on GetTitle that returns the first match, so a duplicate
    /// name hides later entries; it returns null when nothing matches.
    /// </summary>
    internal PrintItemState FindEntryByName(string deviceName)
    {
        foreach (PrintItemState t in entries)
        {
            if (t.GetTitle() == deviceName)
            {
                return t;
            }
        }

        return null;
    }
}

internal class ThermalLabelDefaults : IconCanvasBase
{
    public ThermalLabelDefaults() : base(0)
    {
        // The three tooltip brushes are set only when the icon override string is null, empty or
        // whitespace.
        if (string.IsNullOrWhiteSpace(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElementOverride))
        {

            SolidColorBrush emailColorBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xBF, 0xEB, 0xEB));
            // Freezing makes each brush read-only, so it can be shared without being changed
            // later.
            emailColorBrush.Freeze();

            SolidColorBrush blogColorBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0x66, 0xCC, 0xFF));
            blogColorBrush.Freeze();

            SolidColorBrush twitterColorBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0x00, 0x66, 0x99));
            twitterColorBrush.Freeze();

            GetToolTip().SetAllBrushes(emailColorBrush, blogColorBrush, twitterColorBrush);

        }
    }


    protected override byte[] GetImageBytes()
    {
        // FromBase64String throws FormatException if the icon text is not valid Base64.
        return System.Convert.FromBase64String(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElement);
    }
}
