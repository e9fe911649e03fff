/*
 * Draws one straight line on a WPF label-design surface and keeps it in sync with a LineShapeItem
 * that stores the line's position and size in label units. The start point is exposed as the
 * element's translation and the end point as separate accessors, both read straight from the WPF
 * Line. UpdateTooltipText pulls the item's geometry and stroke into pixels, and ToItemUnits turns
 * the pixel endpoints back into a cloned item. Every endpoint setter refreshes edge rendering and
 * raises a property change, and that override recomputes the clip and rescales the dashed
 * selection outline.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;

using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

sealed class LineElement : LabelElement
{
    /// <summary>
    /// The drawn line; its X1/Y1 are the start point and X2/Y2 the end point, in pixels.
    /// </summary>
    private Line line;
    public LineElement() : base()
    {
        line = new Line();
        line.SnapsToDevicePixels = true;
        line.Name = this.CreateUniqueId();
        this.Body = line;
        this.Children.Add(line);

        line.StrokeThickness = 2;
        line.Stroke = Brushes.Black;

        // The selection outline is a separate dashed red line that starts hidden and reuses the
        // body's name.
        this.Outline = new Line();
        ((Line)this.Outline).Stroke = Brushes.Red;
        ((Line)this.Outline).StrokeThickness = 2.0;
        ((Line)this.Outline).StrokeDashArray = new DoubleCollection(new double[] { 3.0 });
        this.Outline.Visibility = System.Windows.Visibility.Hidden;
        this.Outline.Name = line.Name;
        this.Children.Add(this.Outline);

        // Markers are added after the body and outline so they are drawn above them in the
        // children collection.
        this.Children.Add(this.LockedMarker);
        this.Children.Add(this.EditableMarker);
        this.Children.Add(this.VisibleMarker);
        this.Children.Add(this.CommentsMarker);
    }

    /// <summary>
    /// Axis-aligned lines are drawn aliased so they stay crisp on pixel edges; diagonal lines get
    /// default antialiasing. A dotted stroke always falls back to the default, even when it is
    /// horizontal or vertical.
    /// </summary>
    private void RefreshRenderOptions()
    {
        //set RenderOptions.EdgeMode only for horizontal or vertical lines
        if (this.GetTranslationX() == this.GetEndX() || this.GetTranslationY() == this.GetEndY())
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
        }
        else
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
        }

        if (this.GetItem() != null && (this.GetItem() as LineShapeItem).StrokeStyle == StrokeStyle.Dot)
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
        }
    }

    internal override double GetTranslationX()
    {
        return line.X1;
    }

    internal override void SetTranslationX(double value)
    {
        // The equality guard means an unchanged value raises no change event and triggers no
        // refresh.
        if (line.X1 != value)
        {
            line.X1 = value;
            ((Line)this.Outline).X1 = value * this.GetScaleFactor();
            // The tooltip follows the start point.
            this.TipContent.HorizontalOffset = value;
            this.RefreshRenderOptions();
            this.RaisePropertyChanged(this, EmbeddedStringLoader.GetString(381639096));
        }
    }

    internal override double GetTranslationY()
    {
        return line.Y1;
    }

    internal override void SetTranslationY(double value)
    {
        if (line.Y1 != value)
        {
            line.Y1 = value;
            ((Line)this.Outline).Y1 = value * this.GetScaleFactor();
            this.TipContent.VerticalOffset = value;
            this.RefreshRenderOptions();
            this.RaisePropertyChanged(this, EmbeddedStringLoader.GetString(381639092));
        }
    }

    internal double GetEndX()
    {
        return line.X2;
    }

    internal void SetEndX(double value)
    {
        if (line.X2 != value)
        {
            // Unlike the start setters, the end setters also call UpdateMarkers after the change.
            line.X2 = value;
            ((Line)this.Outline).X2 = value * this.GetScaleFactor();
            this.RefreshRenderOptions();
            this.RaisePropertyChanged(this, EmbeddedStringLoader.GetString(381639857));
            this.UpdateMarkers();
        }
    }

    internal double GetEndY()
    {
        return line.Y2;
    }

    internal void SetEndY(double value)
    {
        if (line.Y2 != value)
        {
            line.Y2 = value;
            ((Line)this.Outline).Y2 = value * this.GetScaleFactor();
            this.RefreshRenderOptions();
            this.RaisePropertyChanged(this, EmbeddedStringLoader.GetString(381639852));
            this.UpdateMarkers();
        }
    }

    internal override double GetRotationAngle()
    {
        return base.GetRotationAngle();
    }

    /// <summary>
    /// Ignores the value: a line's angle comes only from its two endpoints.
    /// </summary>
    internal override void SetRotationAngle(double value)
    {
    }

    internal override double GetBodyWidth()
    {
        return base.GetBodyWidth();
    }

    /// <summary>
    /// Ignores the value, as does SetBodyHeight: the extent is set through the endpoints instead.
    /// </summary>
    internal override void SetBodyWidth(double value)
    {
    }

    internal override double GetBodyHeight()
    {
        return base.GetBodyHeight();
    }

    internal override void SetBodyHeight(double value)
    {
    }

    protected override void RaisePropertyChanged(LabelElement element, string propertyName)
    {
        base.RaisePropertyChanged(element, propertyName);

        // On this property change the item's stroke thickness is converted from the item's current
        // unit to the element's unit at 96 dpi. The item's UnitType is overwritten only after
        // that, because the conversion needs the old unit as its source.
        if (propertyName == EmbeddedStringLoader.GetString(381639043))
        {
            if (this.GetItem() != null)
            {
                LineShapeItem l = this.GetItem() as LineShapeItem;
                l.StrokeThickness = UnitUtils.ConvertUnit(l.UnitType, l.StrokeThickness, this.GetUnit(), 96);
                this.GetItem().UnitType = this.GetUnit();
            }
        }

        // On this property change the outline is rebuilt. Its coordinates are multiplied by the
        // scale factor and the whole outline is shrunk by the inverse, so its points land on the
        // line while its 2-wide stroke and dashes shrink by that factor.
        if (propertyName == EmbeddedStringLoader.GetString(381639035))
        {
            TransformGroup tg = new TransformGroup();
            tg.Children.Add(new ScaleTransform(1 / this.GetScaleFactor(), 1 / this.GetScaleFactor()));
            ((Line)this.Outline).X1 = line.X1 * this.GetScaleFactor();
            ((Line)this.Outline).Y1 = line.Y1 * this.GetScaleFactor();
            ((Line)this.Outline).X2 = line.X2 * this.GetScaleFactor();
            ((Line)this.Outline).Y2 = line.Y2 * this.GetScaleFactor();
            this.Outline.RenderTransform = tg;
        }

        // The clip box is recomputed after every property change so the stroke never paints past
        // the line's own extent.
        Rect clip = new Rect();

        // For a vertical line the box is exactly one stroke wide and centred on X. It spans only
        // between the two Y values, so the stroke is cut off at the endpoints.
        if (this.GetTranslationX() == this.GetEndX())//V
        {
            clip.X = this.GetTranslationX() - line.StrokeThickness / 2;
            clip.Width = line.StrokeThickness;
            if (this.GetTranslationY() <= this.GetEndY())
            {
                clip.Y = this.GetTranslationY();
                clip.Height = Math.Abs(this.GetEndY() - this.GetTranslationY());
            }
            else
            {
                clip.Y = this.GetEndY();
                clip.Height = Math.Abs(this.GetTranslationY() - this.GetEndY());
            }
        }
        else if (this.GetTranslationY() == this.GetEndY())//H
        {
            // For a horizontal line the box is the mirror case. Example: start (10,20), end
            // (110,20), thickness 4 gives a box at X 10, Y 18, width 100, height 4.
            clip.Y = this.GetTranslationY() - line.StrokeThickness / 2;
            clip.Height = line.StrokeThickness;
            if (this.GetTranslationX() <= this.GetEndX())
            {
                clip.X = this.GetTranslationX();
                clip.Width = Math.Abs(this.GetEndX() - this.GetTranslationX());
            }
            else
            {
                clip.X = this.GetEndX();
                clip.Width = Math.Abs(this.GetTranslationX() - this.GetEndX());
            }
        }
        else if (this.GetTranslationX() < this.GetEndX())
        {
            // For a diagonal line the box is the bounding rectangle of the two endpoints. The
            // stroke's corners that stick out past that rectangle are trimmed.
            if (this.GetTranslationY() < this.GetEndY())
            { //\ from x1,y1 to width,height
                clip.X = this.GetTranslationX();
                clip.Y = this.GetTranslationY();
                clip.Width = Math.Abs(this.GetEndX() - this.GetTranslationX());
                clip.Height = Math.Abs(this.GetEndY() - this.GetTranslationY());
            }
            else
            { // /
                clip.X = this.GetTranslationX();
                clip.Y = this.GetEndY();
                clip.Width = Math.Abs(this.GetEndX() - this.GetTranslationX());
                clip.Height = Math.Abs(this.GetTranslationY() - this.GetEndY());
            }
        }
        else if (this.GetTranslationY() < this.GetEndY())
        { // /
            clip.X = this.GetEndX();
            clip.Y = this.GetTranslationY();
            clip.Width = Math.Abs(this.GetEndX() - this.GetTranslationX());
            clip.Height = Math.Abs(this.GetEndY() - this.GetTranslationY());
        }
        else
        { // \
            clip.X = this.GetEndX();
            clip.Y = this.GetEndY();
            clip.Width = Math.Abs(this.GetEndX() - this.GetTranslationX());
            clip.Height = Math.Abs(this.GetEndY() - this.GetTranslationY());
        }

        line.Clip = (clip.IsEmpty ? null : new RectangleGeometry(clip));
    }

    /// <summary>
    /// The base state is copied first, then the end point is copied through its own setters, so the
    /// clone also gets outline, render-option and marker updates.
    /// </summary>
    internal override LabelElement CreateCopy()
    {
        LineElement cloneObject = new LineElement();
        this.CopyStateTo(cloneObject);
        cloneObject.SetEndX(this.GetEndX());
        cloneObject.SetEndY(this.GetEndY());
        return cloneObject;
    }

    /// <summary>
    /// Besides refreshing the tooltip, this rebuilds the line's pixel geometry and stroke from the
    /// bound item; it does nothing more when the item is not a LineShapeItem.
    /// </summary>
    protected internal override void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        var l = this.GetItem() as LineShapeItem;

        if (l != null)
        {
            this.line.StrokeThickness = UnitUtils.ToPixels(this.GetUnit(), l.StrokeThickness);

            // Each orientation maps the item's box to two endpoints, offset by the element origin
            // before converting to pixels.
            switch (l.Orientation)
            {
                case LineOrientation.Horizontal:

                    this.SetTranslationX(UnitUtils.ToPixels(this.GetUnit(), l.X + this.GetOriginX()));
                    // The item's Y is the top edge of the stroke, while WPF draws a line centred
                    // on its path, so half the thickness is added. Example: Y 1, origin 0,
                    // thickness 0.2 puts the line at unit Y 1.1 before conversion.
                    this.SetTranslationY(UnitUtils.ToPixels(this.GetUnit(), l.Y + this.GetOriginY() + l.StrokeThickness / 2));

                    this.SetEndX(UnitUtils.ToPixels(this.GetUnit(), l.X + l.Width + this.GetOriginX()));
                    // The end reuses the start's pixel Y so the line stays exactly horizontal.
                    this.SetEndY(this.GetTranslationY());

                    break;
                case LineOrientation.Vertical:
                    // The vertical case adds half the thickness to X for the same centring reason.
                    this.SetTranslationX(UnitUtils.ToPixels(this.GetUnit(), l.X + this.GetOriginX() + l.StrokeThickness / 2));
                    this.SetTranslationY(UnitUtils.ToPixels(this.GetUnit(), l.Y + this.GetOriginY()));

                    this.SetEndX(this.GetTranslationX());
                    this.SetEndY(UnitUtils.ToPixels(this.GetUnit(), l.Y + l.Height + this.GetOriginY()));

                    break;
                case LineOrientation.SlashDown:
                    this.SetTranslationX(UnitUtils.ToPixels(this.GetUnit(), l.X + this.GetOriginX()));
                    this.SetTranslationY(UnitUtils.ToPixels(this.GetUnit(), l.Y + this.GetOriginY()));

                    this.SetEndX(UnitUtils.ToPixels(this.GetUnit(), l.X + l.Width + this.GetOriginX()));
                    this.SetEndY(UnitUtils.ToPixels(this.GetUnit(), l.Y + l.Height + this.GetOriginY()));
                    break;
                // SlashUp runs from bottom-left to top-right, so the start takes the box's bottom
                // edge.
                case LineOrientation.SlashUp:
                    this.SetTranslationX(UnitUtils.ToPixels(this.GetUnit(), l.X + this.GetOriginX()));
                    this.SetTranslationY(UnitUtils.ToPixels(this.GetUnit(), l.Y + l.Height + this.GetOriginY()));

                    this.SetEndX(UnitUtils.ToPixels(this.GetUnit(), l.X + l.Width + this.GetOriginX()));
                    this.SetEndY(UnitUtils.ToPixels(this.GetUnit(), l.Y + this.GetOriginY()));
                    break;
            }

            // Dash settings are applied only for a positive thickness; the dash pattern is divided
            // by it.
            if (l.StrokeThickness > 0)
            {
                if (l.StrokeStyle == StrokeStyle.Solid)
                    this.line.StrokeDashArray = null;
                else if (l.StrokeStyle == StrokeStyle.Dash)
                {
                    // A WPF dash array is measured in multiples of the stroke thickness, so the
                    // item's pattern is divided by the thickness. Example: a pattern of 6 and 3 at
                    // thickness 3 becomes 2 and 1.
                    this.line.StrokeDashArray = new DoubleCollection(Array.ConvertAll<float, double>(l.GetStrokeStylePattern(), e => e / l.StrokeThickness));
                    this.line.StrokeDashCap = System.Windows.Media.PenLineCap.Flat;

                }
                else if (l.StrokeStyle == StrokeStyle.Dot)
                {
                    // Zero-length dashes with round caps draw dots as wide as the stroke, one dot
                    // every two thicknesses, start to start.
                    this.line.StrokeDashArray = new DoubleCollection() { 0.0, 2.0 };
                    this.line.StrokeDashCap = System.Windows.Media.PenLineCap.Round;
                }

                // Render options are refreshed again here because the dot style alone changes the
                // edge mode.
                this.RefreshRenderOptions();
            }

            // A non-empty hex colour string takes precedence over StrokeColor.
            this.line.Stroke = String.IsNullOrEmpty(l.StrokeColorHex) ? BrushFactory.CreateFrozenBrush(l.StrokeColor) : BrushFactory.CreateFrozenBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(l.StrokeColorHex));
            this.UpdateMarkers();

            // This comes after the colour is applied so hidden items always show grey in the
            // editor.
            if (!this.GetItem().Visible)
            {
                line.Stroke = Brushes.LightGray;
            }

            this.line.InvalidateMeasure();
            this.line.InvalidateArrange();
            this.line.InvalidateVisual();
        }

    }

    /// <summary>
    /// Converts the pixel endpoints back into item geometry on a clone, so the bound item is left
    /// unchanged. Each value is rounded with RoundToDecimals using resolution. It returns null when
    /// no LineShapeItem is bound.
    /// </summary>
    protected internal override Item ToItemUnits(UnitType unitType, int resolution)
    {
        if (this.GetItem() == null || !(this.GetItem() is LineShapeItem))
            return null;

        LineShapeItem l = this.GetItem().Clone() as LineShapeItem;

        double xx1 = this.GetTranslationX();
        double yy1 = this.GetTranslationY();
        double xx2 = this.GetEndX();
        double yy2 = this.GetEndY();

        // A vertical line stores its stroke as the box: X is the stroke's left edge, centre minus
        // half the thickness, and Width is the thickness. This is the inverse of the offset added
        // in UpdateTooltipText.
        if (xx1 == xx2)
        {
            l.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationX() - line.StrokeThickness / 2, unitType) - this.GetOriginX(), resolution);
            l.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(line.StrokeThickness, unitType), resolution);
            l.Orientation = LineOrientation.Vertical;

            // Y and Height are taken from whichever endpoint is higher, so the stored height is
            // never negative.
            if (yy1 <= yy2)
            {
                l.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationY(), unitType) - this.GetOriginY(), resolution);
                l.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndY() - this.GetTranslationY()), unitType), resolution);
            }
            else
            {
                l.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetEndY(), unitType) - this.GetOriginY(), resolution);
                l.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetTranslationY() - this.GetEndY()), unitType), resolution);
            }


        }
        else if (this.GetTranslationY() == this.GetEndY())
        {
            // A horizontal line stores Y as the stroke's top edge and Height as the thickness.
            l.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationY() - line.StrokeThickness / 2, unitType) - this.GetOriginY(), resolution);
            l.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(line.StrokeThickness, unitType), resolution);
            l.Orientation = LineOrientation.Horizontal;

            if (xx1 <= xx2)
            {
                l.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationX(), unitType) - this.GetOriginX(), resolution);
                l.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndX() - this.GetTranslationX()), unitType), resolution);
            }
            else
            {
                l.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetEndX(), unitType) - this.GetOriginX(), resolution);
                l.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetTranslationX() - this.GetEndX()), unitType), resolution);
            }

        }
        else //\ or /
        {
            // For a diagonal line the box is the endpoints' bounding rectangle, and the
            // orientation follows the slope, not which point came first.
            if (xx1 < xx2 && yy1 < yy2)
            { //\ from x1,y1 to width,height
                l.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationX(), unitType) - this.GetOriginX(), resolution);
                l.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationY(), unitType) - this.GetOriginY(), resolution);
                l.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndX() - this.GetTranslationX()), unitType), resolution);
                l.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndY() - this.GetTranslationY()), unitType), resolution);

                l.Orientation = LineOrientation.SlashDown;
            }
            else if (xx1 < xx2 && yy1 > yy2)
            {  // / 
                l.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationX(), unitType) - this.GetOriginX(), resolution);
                l.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetEndY(), unitType) - this.GetOriginY(), resolution);
                l.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndX() - this.GetTranslationX()), unitType), resolution);
                l.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetTranslationY() - this.GetEndY()), unitType), resolution);

                l.Orientation = LineOrientation.SlashUp;
            }
            else if (xx1 > xx2 && yy1 < yy2)
            { // / 
                l.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetEndX(), unitType) - this.GetOriginX(), resolution);
                l.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetTranslationY(), unitType) - this.GetOriginY(), resolution);
                l.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndX() - this.GetTranslationX()), unitType), resolution);
                l.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndY() - this.GetTranslationY()), unitType), resolution);

                l.Orientation = LineOrientation.SlashUp;
            }
            else if (xx1 > xx2 && yy1 > yy2)
            { // \ 
                l.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetEndX(), unitType) - this.GetOriginX(), resolution);
                l.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(this.GetEndY(), unitType) - this.GetOriginY(), resolution);
                l.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndX() - this.GetTranslationX()), unitType), resolution);
                l.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(Math.Abs(this.GetEndY() - this.GetTranslationY()), unitType), resolution);

                l.Orientation = LineOrientation.SlashDown;
            }
        }

        return l;

    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.Line;
    }

}
