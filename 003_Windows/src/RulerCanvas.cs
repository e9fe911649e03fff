/*
 * Draws a horizontal or vertical ruler with tick marks and numeric labels in a chosen unit. Marks
 * are measured from an origin pixel and scaled by the editor zoom. A translucent box marks the
 * current selection. A border canvas holds the tick path, a canvas of label text blocks and the
 * selection box, and takes this canvas's Background through a binding. The setters store values
 * and adjust sizes, but ticks are redrawn only when RebuildTicks runs, so orientation, size,
 * extent, scale, origin and unit should be set before calling it.
 */
using Neodynamic.Windows.ThermalLabelEditor;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using UnitType = Neodynamic.SDK.Printing.UnitType;

internal sealed class RulerCanvas : Canvas
{
    /// <summary>
    /// Read by every layout and drawing step, but changing it alters nothing already drawn until
    /// sizes and ticks are set again.
    /// </summary>
    private bool isVertical;
    /// <summary>
    /// Thickness of the ruler strip in pixels, which is also the length of the full-height ticks.
    /// </summary>
    private double area = 20;
    private double extent = 1.0;
    private double scale = 1.0;
    /// <summary>
    /// Pixel position of the zero mark along the ruler.
    /// </summary>
    private double origin;
    private UnitType units = UnitType.Inch;
    private Color textColor = Colors.DarkGray;
    private Color tickColor = Colors.DarkGray;
    private Color selectionBoxColor = Color.FromArgb(32, 0, 0, 0);

    /// <summary>
    /// Distance in pixels from this canvas's edge to the border canvas, applied by CalcPosition.
    /// </summary>
    private double offset;
    private double location;
    private double selectionBoxSize;
    private Canvas borderCanvas = new Canvas();
    private Canvas marksCanvas = new Canvas();
    private Path borderPath = new Path();
    private Path selectionBox = new Path();
    private LineGeometry selectionLine = new LineGeometry();
    private GeometryGroup marksGroup = new GeometryGroup();

    private SolidColorBrush lineBrush = new SolidColorBrush();
    private SolidColorBrush selectionBoxBrush = new SolidColorBrush();

    /// <summary>
    /// Constructor
    /// </summary>
    public RulerCanvas()
    {
        // Aliased edges keep one-pixel tick lines on whole pixels instead of blurring them across
        // two.
        RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);

        selectionBox.Fill = new SolidColorBrush(Color.FromArgb(32, 0, 0, 0));
        if (selectionBox.Fill.CanFreeze) selectionBox.Fill.Freeze();
        // The box stays hidden until SetRulerThickness gives it a size.
        selectionBox.Visibility = Visibility.Collapsed;

        borderCanvas.Children.Add(borderPath);
        borderCanvas.Children.Add(marksCanvas);
        borderCanvas.Children.Add(selectionBox);
        base.Children.Add(borderCanvas);
        borderCanvas.SetBinding(Panel.BackgroundProperty, new Binding("Background") { Source = this });
    }

    /// <summary>
    /// Is this ruler vertical (horizontal if false)
    /// </summary>
    internal bool GetVertical() { return isVertical; }

    internal void SetVertical(bool value) { isVertical = value; }

    /// <summary>
    /// Getter/setter ruler area in pixels
    /// </summary>
    internal double GetRulerSize() { return Visibility == Visibility.Visible ? area : 0; }

    internal void SetRulerSize(double value)
    {
        area = value;
        if (isVertical) borderCanvas.Width = area;
        else borderCanvas.Height = area;
        // The selection box spans the whole strip thickness, so its geometry is rebuilt when the
        // area changes.
        selectionBox.Data = CreateLocatorGeometryGroup();
    }

    /// <summary>
    /// Getter/setter the rule length in pixels
    /// </summary>
    internal double GetRulerExtent() { return Visibility == Visibility.Visible ? extent : 0; }

    internal void SetRulerExtent(double value)
    {
        extent = value;
        if (isVertical) borderCanvas.Height = extent;
        else borderCanvas.Width = extent;
    }

    /// <summary>
    /// Getter/setter the scale of the editor
    /// </summary>
    internal double GetScale() { return scale; }

    internal void SetScale(double value) { scale = value; }

    /// <summary>
    /// Getter/setter the position of the zero mark in pixels
    /// </summary>
    internal double GetOrigin() { return origin; }

    internal void SetOrigin(double value) { origin = value; }

    /// <summary>
    /// Getter/setter the ruler units
    /// </summary>
    internal UnitType GetUnit() { return units; }

    internal void SetUnit(UnitType value) { units = value; }

    /// <summary>
    /// Getter/setter the ruler tick line color
    /// </summary>
    internal Color GetTickColor() { return tickColor; }

    internal void SetTickColor(Color value)
    {
        tickColor = value;
        // lineBrush is the tick path's stroke, so changing its color recolours drawn ticks without
        // a rebuild.
        lineBrush.Color = tickColor;
    }

    /// <summary>
    /// Getter/setter the ruler text color
    /// </summary>
    internal Color GetLabelColor() { return textColor; }

    internal void SetLabelColor(Color value)
    {
        textColor = value;
        SolidColorBrush foreground = new SolidColorBrush(textColor);
        if (foreground.CanFreeze) foreground.Freeze();
        // Labels already drawn take the new brush; the cast assumes marksCanvas holds only
        // TextBlocks, which RebuildTicks keeps true.
        foreach (System.Windows.Controls.TextBlock text in marksCanvas.Children)
            text.Foreground = foreground;
    }

    /// <summary>
    /// Getter/setter the ruler selection box color
    /// </summary>
    internal Color GetMarkerColor() { return selectionBoxColor; }

    internal void SetMarkerColor(Color value)
    {
        selectionBoxColor = value;
        selectionBox.Fill = new SolidColorBrush(selectionBoxColor);
        if (selectionBox.Fill.CanFreeze) selectionBox.Fill.Freeze();
    }

    /// <summary>
    /// Getter/setter the offset in pixels
    /// </summary>
    internal double GetPosition() { return offset; }

    internal void SetPosition(double value)
    {
        // Layout is only recomputed when the offset actually changes.
        if (offset != value)
        {
            offset = value;
            CalcPosition();
        }
    }

    /// <summary>
    /// Getter/setter the selection box location in pixels
    /// </summary>
    internal double GetMarkerOffset() { return location; }

    internal void SetMarkerOffset(double value)
    {
        location = value;
        // An infinite location is stored but not applied to the box's canvas position.
        if (!double.IsInfinity(location))
        {
            if (isVertical) selectionBox.SetValue(Canvas.TopProperty, location);
            else selectionBox.SetValue(Canvas.LeftProperty, location);
        }
    }

    /// <summary>
    /// Getter/setter the selection box size in pixel
    /// </summary>
    internal double GetRulerThickness() { return selectionBoxSize; }

    internal void SetRulerThickness(double value)
    {
        selectionBoxSize = value;
        selectionBox.Visibility = Visibility.Visible;
        selectionBox.Data = CreateLocatorGeometryGroup();
    }

    /// <summary>
    /// Calculate and display the new position
    /// </summary>
    private void CalcPosition()
    {
        if (isVertical)
        {
            // The canvas covers the offset plus half the strip: offset 10 with a 20-pixel strip
            // gives a width of 20.
            this.Width = offset + borderCanvas.Width / 2;
            borderCanvas.SetValue(Canvas.LeftProperty, offset);
        }
        else
        {
            this.Height = offset + borderCanvas.Height / 2;
            borderCanvas.SetValue(Canvas.TopProperty, offset);
        }
    }

    /// <summary>
    /// Draw the ruler marks based on the different settings
    /// </summary>
    internal void RebuildTicks()
    {
        borderPath.StrokeThickness = 1;

        lineBrush.Color = tickColor;
        borderPath.Stroke = lineBrush;

        // Both collections are cleared so repeated rebuilds do not stack old marks and labels.
        marksCanvas.Children.Clear();
        marksGroup.Children.Clear();

        double modPositionX;
        const int modInterval = 4;
        const bool labelsShow = true;

        modPositionX = origin;
        marksGroup.Children.Add(DrawRulerMark(modPositionX, true));
        if (labelsShow) marksCanvas.Children.Add(DrawText("0", modPositionX));

        // Upper bound for the loop below, expressed in units that already include the scale
        // factor, matching scaledGraduation.
        double rulerEnd = UnitUtils.PixelsToUnit((extent - origin) / scale + origin, units) * scale;
        double graduations;
        double scaledGraduation;

        // Base step per unit; 0.25 applies to inches and to any unit not listed, such as Cm.
        graduations = 0.25;
        if (units == UnitType.Mm)
            graduations = 2.5;
        else if (units == UnitType.Mil)
            graduations = 250;
        else if (units == UnitType.Dot)
            graduations = 24;
        else if (units == UnitType.Point)
            graduations = 18;
        else if (units == UnitType.Pica)
            graduations = 1.5;
        else if (units == UnitType.Twip)
            graduations = 360;
        // The step grows until one step times scale reaches 20 pixels, using multipliers 2, 3, 4
        // in turn, e.g. 0.25 in becomes 0.5, then 1.5, then 6.
        int cnt = 2;
        while (UnitUtils.ToPixels(units, graduations) * scale < 20)
        {
            graduations *= cnt;
            cnt++;
        }
        // m keeps the unscaled step for label values, while graduations is scaled for stepping
        // through the ruler.
        double m = graduations;
        graduations *= scale;
        int modCountUp = 1;
        // Each pass draws the mark modCountUp steps past the origin and its mirror before the
        // origin. Every fourth step is full height and labelled, so a 0.25-inch step labels 1, 2,
        // 3 and -1, -2, -3.
        for (scaledGraduation = graduations; scaledGraduation <= rulerEnd; scaledGraduation += graduations)
        {
            modPositionX = origin + UnitUtils.ToPixels(units, scaledGraduation);
            marksGroup.Children.Add(DrawRulerMark(modPositionX, modCountUp % modInterval == 0));
            if (modCountUp % modInterval == 0 && labelsShow)
                marksCanvas.Children.Add(DrawText((modCountUp * m).ToString(), modPositionX));
            modPositionX = origin - UnitUtils.ToPixels(units, scaledGraduation);
            // Mirror marks that would fall before the start of the canvas are skipped.
            if (modPositionX >= 0)
            {
                marksGroup.Children.Add(DrawRulerMark(modPositionX, (modCountUp % modInterval) == 0));
                if ((modCountUp % modInterval) == 0 && labelsShow)
                    marksCanvas.Children.Add(DrawText((-modCountUp * m).ToString(), modPositionX));
            }
            modCountUp++;
        }

        // A line at distance area across the strip closes the inner edge of the ruler along its
        // full extent.
        LineGeometry areaMark = new LineGeometry();
        if (isVertical)
        {
            areaMark.StartPoint = new Point(area, 0);
            areaMark.EndPoint = new Point(area, extent);
        }
        else
        {
            areaMark.StartPoint = new Point(0, area);
            areaMark.EndPoint = new Point(extent, area);
        }
        marksGroup.Children.Add(areaMark);

        this.borderPath.Data = marksGroup;
    }

    /// <summary>
    /// Draw a certain ruler mark (half, quarter, etc)
    /// </summary>
    /// <param name="position"></param>
    /// <param name="half"></param>
    /// <returns></returns>
    private LineGeometry DrawRulerMark(double position, bool half)
    {
        // Full-height marks span the strip; short ones cover only the third at the inner edge,
        // e.g. from about 13.3 to 20 when area is 20.
        double startPos = half ? 0 : this.area - this.area / 3;
        double endPos = this.area;
        LineGeometry myLine = new LineGeometry();
        if (isVertical)
        {
            myLine.StartPoint = new Point(startPos, position);
            myLine.EndPoint = new Point(endPos, position);
        }
        else
        {
            myLine.StartPoint = new Point(position, startPos);
            myLine.EndPoint = new Point(position, endPos);
        }
        // Frozen geometry cannot be changed later, which lets WPF skip change tracking for it.
        if (myLine.CanFreeze) myLine.Freeze();
        return myLine;
    }

    /// <summary>
    /// Draw the text for a certain position
    /// </summary>
    /// <param name="labelText"></param>
    /// <param name="position"></param>
    /// <returns></returns>
    private System.Windows.Controls.TextBlock DrawText(String labelText, double position)
    {
        System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock();
        text.Text = labelText;
        text.FontSize = 8;
        text.Foreground = new SolidColorBrush(textColor);
        if (text.Foreground.CanFreeze) text.Foreground.Freeze();
        text.FontFamily = new FontFamily("Tahoma");
        if (isVertical)
        {
            RotateTransform rt = new RotateTransform();
            // Vertical labels are turned a quarter turn counterclockwise and placed above the mark
            // position.
            rt.Angle = -90;
            text.RenderTransform = rt;
            text.SetValue(Canvas.TopProperty, position - text.ActualWidth - 3);
        }
        else
        {
            // Horizontal labels start one pixel after their mark.
            text.SetValue(Canvas.LeftProperty, position + 1);
        }
        return text;
    }

    /// <summary>
    /// Create and draw a certain ruler locator 
    /// </summary>
    /// <returns></returns>
    private GeometryGroup CreateLocatorGeometryGroup()
    {
        // The locator is one rectangle from the strip's outer edge, area deep across the ruler and
        // selectionBoxSize long along it.
        GeometryGroup g = new GeometryGroup();
        Point start = new Point(0, 0);
        Point end = new Point();
        if (isVertical)
        {
            end.X = area;
            end.Y = selectionBoxSize;
        }
        else
        {
            end.X = selectionBoxSize;
            end.Y = area;
        }
        RectangleGeometry r1 = new RectangleGeometry();
        r1.Rect = new Rect(start, end);
        if (r1.CanFreeze) r1.Freeze();
        g.Children.Add(r1);
        if (g.CanFreeze) g.Freeze();
        return g;
    }
}
