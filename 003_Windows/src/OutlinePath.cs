/*
 * Builds the outline geometry of a box whose four corners can each be rounded. SetCornerRadius
 * stores the radii and asks for a redraw, the layout overrides give the shape whatever size its
 * parent arranges, and DefiningGeometry turns ActualWidth, ActualHeight and StrokeThickness into
 * one closed figure.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// Rectangle shape with its own radius per corner, filling its layout box. The stroke is drawn
/// inside the box, as a WPF Rectangle does.
/// </summary>
internal sealed class OutlinePath : Shape
{
    private CornerRadius cornerRadius;

    internal void SetCornerRadius(CornerRadius value)
    {
        this.cornerRadius = value;
        this.InvalidateVisual();
    }

    protected override Size MeasureOverride(Size constraint)
    {
        // Asking for no space lets the shape take exactly the size the parent arranges, which
        // ArrangeOverride then accepts unchanged.
        return new Size(0, 0);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        return finalSize;
    }

    protected override Geometry DefiningGeometry
    {
        get
        {
            // The path runs along the stroke's centre line, so it is inset by half the stroke on
            // each side. For a 100 by 40 box with a stroke of 4, half is 2, w is 96, h is 36 and
            // max is 18, so a radius of 25 becomes 18.
            double half = this.StrokeThickness / 2d;
            double w = Math.Max(0d, this.ActualWidth - this.StrokeThickness);
            double h = Math.Max(0d, this.ActualHeight - this.StrokeThickness);
            // Each radius is limited to half the shorter side so neighbouring arcs never cross.
            double max = Math.Min(w, h) / 2d;
            double tl = Math.Min(cornerRadius.TopLeft, max), tr = Math.Min(cornerRadius.TopRight, max);
            double br = Math.Min(cornerRadius.BottomRight, max), bl = Math.Min(cornerRadius.BottomLeft, max);

            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                // The figure starts just after the top-left arc and runs clockwise. A zero radius
                // skips its arc and leaves a square corner.
                ctx.BeginFigure(new Point(half + tl, half), true, true);
                ctx.LineTo(new Point(half + w - tr, half), true, false);
                if (tr > 0) ctx.ArcTo(new Point(half + w, half + tr), new Size(tr, tr), 0, false, SweepDirection.Clockwise, true, false);
                ctx.LineTo(new Point(half + w, half + h - br), true, false);
                if (br > 0) ctx.ArcTo(new Point(half + w - br, half + h), new Size(br, br), 0, false, SweepDirection.Clockwise, true, false);
                ctx.LineTo(new Point(half + bl, half + h), true, false);
                if (bl > 0) ctx.ArcTo(new Point(half, half + h - bl), new Size(bl, bl), 0, false, SweepDirection.Clockwise, true, false);
                ctx.LineTo(new Point(half, half + tl), true, false);
                if (tl > 0) ctx.ArcTo(new Point(half + tl, half), new Size(tl, tl), 0, false, SweepDirection.Clockwise, true, false);
            }
            geometry.Freeze();
            return geometry;
        }
    }
}
