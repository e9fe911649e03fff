/*
 * A canvas that hosts one Rectangle, keeps it the canvas's size and switches it between a normal
 * look and a hover look. Normal-style setters repaint the rectangle at once. Hover-style setters
 * only store values, which SelectElement applies on the next MouseEnter; MouseLeave restores the
 * normal values through SetElementStyle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

sealed class ShapeCanvas : Canvas
{
    Rectangle rect = new Rectangle();

    Object m_tag;
    Color stroke_color = Colors.Black;
    double stroke_thickness = 1;
    Color fill_color = Color.FromArgb(255, 0, 255, 0);

    Color selectedStroke_color = Colors.Black;
    double selectedStroke_thickness = 1;
    Color selectedFill_color = Color.FromArgb(255, 0, 255, 0);

    public ShapeCanvas()
    {
        // Centers the render origin so a RenderTransform scales or rotates about the middle rather
        // than the top-left corner.
        this.RenderTransformOrigin = new Point(0.5, 0.5);            
        
        // Aliased edges keep the rectangle's outline crisp instead of spread across pixels.
        RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);            
        
        this.Children.Add(rect);

        // Canvas does not stretch its children, so the rectangle's size is copied on every resize.
        this.SizeChanged += delegate(object e, SizeChangedEventArgs args)
            {
                    rect.Width = args.NewSize.Width;
                    rect.Height = args.NewSize.Height;
            };

        // Gives the new rectangle its normal brushes and thickness, which it lacks until this
        // call.
        SetElementStyle();

        // Hover is tracked on the rectangle, not the canvas, so other children of the canvas do
        // not trigger it.
        rect.MouseEnter += new MouseEventHandler(rect_MouseEnter);
        rect.MouseLeave += new MouseEventHandler(rect_MouseLeave);
    }


    void rect_MouseLeave(object sender, MouseEventArgs e)
    {
        SetElementStyle();
    }

    void rect_MouseEnter(object sender, MouseEventArgs e)
    {
        SelectElement();
    }

    public Color GetStrokeColor()
    {
        return stroke_color;
    }

    public void SetStrokeColor(Color value)
    {
        stroke_color = value;
        // Each call makes a fresh frozen brush. If the pointer is over the rectangle, this
        // replaces the hover stroke until the next MouseEnter.
        rect.Stroke = new SolidColorBrush(stroke_color);
        if (rect.Stroke.CanFreeze)
            rect.Stroke.Freeze();
    }

    public double GetStrokeThickness()
    {
        return stroke_thickness;
    }

    public void SetStrokeThickness(double value)
    {
        stroke_thickness = value;
        rect.StrokeThickness = stroke_thickness;
    }

    public Color GetFillColor()
    {
        return fill_color;
    }

    public void SetFillColor(Color value)
    {
        fill_color = value;
        rect.Fill = new SolidColorBrush(fill_color);
        if (rect.Fill.CanFreeze)
            rect.Fill.Freeze();
    }

    public Color GetHoverStrokeColor()
    {
        return selectedStroke_color;
    }

    public void SetHoverStrokeColor(Color value)
    {
        // Stored only; the rectangle shows it after the next MouseEnter.
        selectedStroke_color = value;
    }

    public double GetHoverStrokeThickness()
    {
        return selectedStroke_thickness;
    }

    public void SetHoverStrokeThickness(double value)
    {
        selectedStroke_thickness = value;
    }

    public Color GetHoverFillColor()
    {
        return selectedFill_color;
    }

    public void SetHoverFillColor(Color value)
    {
        selectedFill_color = value;
    }

    void SetElementStyle()
    {
        rect.Stroke = new SolidColorBrush(stroke_color);
        if (rect.Stroke.CanFreeze)
            rect.Stroke.Freeze();

        rect.StrokeThickness = stroke_thickness;

        rect.Fill = new SolidColorBrush(fill_color);
        if (rect.Fill.CanFreeze)
            rect.Fill.Freeze();
    }


    void SelectElement()
    {
        rect.Stroke = new SolidColorBrush(selectedStroke_color);
        if (rect.Stroke.CanFreeze)
            rect.Stroke.Freeze();

        rect.StrokeThickness = selectedStroke_thickness;

        rect.Fill = new SolidColorBrush(selectedFill_color);
        if (rect.Fill.CanFreeze)
            rect.Fill.Freeze();
    }


    internal void SetElementName(String val)
    {
        // The same name goes to both the rectangle and the canvas.
        rect.Name = val;
        this.Name = val;
    }

    internal void SetTag(Object val)
    {
        // Tag is set on the rectangle and is separate from the user data kept in m_tag.
        rect.Tag = val;
    }

    internal object GetUserData()
    {
        return m_tag;
    }

    internal void SetUserData(object val)
    {
        m_tag = val;
    }


}
