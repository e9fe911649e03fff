/*
 * Draws an ellipse that fills its canvas and switches between a normal look and a hover look as
 * the pointer enters and leaves it. Each look is a stroke color, a stroke thickness and a fill
 * color kept in fields. ApplyNormalLook and LineMouseEnter turn these fields into new frozen
 * brushes on the ellipse. The normal setters apply their value at once, while the hover setters
 * only store values for the next enter.
 */
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;

using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Input;

/// <summary>
/// An ellipse whose stroke and fill change while the mouse is over it
/// </summary>
internal sealed class StrokeFillEllipse : Canvas
{
    private Ellipse ellipse;
    /// <summary>
    /// The normal look is reapplied on each mouse leave. Both looks start with a black stroke 1.0
    /// thick and an opaque green fill.
    /// </summary>
    private System.Windows.Media.Color strokeColor;
    private double strokeThickness;
    private System.Windows.Media.Color fillColor;
    private System.Windows.Media.Color hoverStrokeColor;
    private double hoverStrokeThickness;
    private System.Windows.Media.Color hoverFillColor;

    public StrokeFillEllipse()
    {
        ellipse = new Ellipse();
        strokeColor = Colors.Black;
        strokeThickness = 1.0;
        fillColor = System.Windows.Media.Color.FromArgb(255, 0, 255, 0);
        hoverStrokeColor = Colors.Black;
        hoverStrokeThickness = 1.0;
        hoverFillColor = System.Windows.Media.Color.FromArgb(255, 0, 255, 0);
        Children.Add(ellipse);

        // A Canvas does not stretch its children, so the ellipse is resized to match on each size
        // change; otherwise it would not follow the canvas size.
        SizeChanged += delegate(object sender, SizeChangedEventArgs args)
        {
            ellipse.Width = args.NewSize.Width;
            ellipse.Height = args.NewSize.Height;
        };
        // Builds the first brushes from the defaults just assigned, so those fields must be set
        // before this call.
        ApplyNormalLook();

        ellipse.MouseEnter += new MouseEventHandler(delegate(object sender, MouseEventArgs args)
        {
            LineMouseEnter();
        });

        ellipse.MouseLeave += new MouseEventHandler(OnEllipseMouseLeave);
    }

    private void OnEllipseMouseLeave(object sender, MouseEventArgs args)
    {
        ApplyNormalLook();
    }

    public Color GetStrokeColor()
    {
        return strokeColor;
    }

    /// <summary>
    /// Takes effect at once, even while the pointer is over the ellipse. The next enter or leave
    /// then redraws from the stored fields.
    /// </summary>
    public void SetStrokeColor(Color stroke)
    {
        strokeColor = stroke;
        ellipse.Stroke = new SolidColorBrush(strokeColor);

        if (ellipse.Stroke.CanFreeze)
        {
            ellipse.Stroke.Freeze();
        }
    }

    public double GetStrokeThickness()
    {
        return strokeThickness;
    }

    public void SetStrokeThickness(double strokeThickness)
    {
        this.strokeThickness = strokeThickness;
        ellipse.StrokeThickness = this.strokeThickness;
    }

    public Color GetFillColor()
    {
        return fillColor;
    }

    public void SetFillColor(Color elementFill)
    {
        fillColor = elementFill;
        ellipse.Fill = new SolidColorBrush(fillColor);

        if (ellipse.Fill.CanFreeze)
        {
            ellipse.Fill.Freeze();
        }            
    }

    public Color GetHoverStrokeColor()
    {
        return hoverStrokeColor;
    }

    /// <summary>
    /// Only stored here. The value shows on the next MouseEnter, not while the pointer is already
    /// over the ellipse.
    /// </summary>
    public void SetHoverStrokeColor(Color lineMouseOverStroke)
    {
        hoverStrokeColor = lineMouseOverStroke;
    }

    public double GetHoverStrokeThickness()
    {
        return hoverStrokeThickness;
    }

    public void SetHoverStrokeThickness(double value)
    {
        hoverStrokeThickness = value;
    }

    public Color GetHoverFillColor()
    {
        return hoverFillColor;
    }

    public void SetHoverFillColor(Color lineMouseOverFill)
    {
        hoverFillColor = lineMouseOverFill;
    }

    /// <summary>
    /// A new brush is made on each call because a frozen brush cannot be modified; freezing spares
    /// WPF from tracking changes to it.
    /// </summary>
    private void ApplyNormalLook()
    {
        ellipse.Stroke = new SolidColorBrush(strokeColor);
        if (ellipse.Stroke.CanFreeze)
        {
            ellipse.Stroke.Freeze();
        }
        ellipse.StrokeThickness = strokeThickness;

        ellipse.Fill = new SolidColorBrush(fillColor);
        if (ellipse.Fill.CanFreeze)
        {
            ellipse.Fill.Freeze();
        }
    }

    private void LineMouseEnter()
    {
        ellipse.Stroke = new SolidColorBrush(hoverStrokeColor);
        if (ellipse.Stroke.CanFreeze)
        {
            ellipse.Stroke.Freeze();
        }
        ellipse.StrokeThickness = hoverStrokeThickness;

        ellipse.Fill = new SolidColorBrush(hoverFillColor);
        if (ellipse.Fill.CanFreeze)
        {
            ellipse.Fill.Freeze();
        }
    }

    internal void SetElementName(string name)
    {
        ellipse.Name = name;
        Name = name;
    }
}
