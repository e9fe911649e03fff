/*
 * Shows a rectangle shape item on the label surface as an outline path inside a border that serves
 * as the element's body. UpdateTooltipText copies the item's unit-based size, position, rotation,
 * stroke, fill and corner radii onto the visuals in pixels. ToItemUnits goes the other way: it
 * reads the current pixel geometry back into a clone of the item in a requested unit.
 * RaisePropertyChanged rescales the item's lengths when the named property changes, and
 * SetRotationAngle chooses the edge mode from the angle and the stroke style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

internal sealed class RectangleShapeElement : LabelElement
{
    private OutlinePath outlinePath;
    private Border bodyBorder = new Border();

    public RectangleShapeElement()
    {
        // The path and its border share one generated name, and SetBodyName keeps the two names
        // equal afterwards.
        outlinePath = new OutlinePath();
        outlinePath.Name = CreateUniqueId();
        bodyBorder.BorderBrush = Brushes.Transparent;
        bodyBorder.Child = outlinePath;
        bodyBorder.Name = outlinePath.Name;
        Body = bodyBorder;
        Children.Add(bodyBorder);

        outlinePath.StrokeThickness = 2;
        outlinePath.Stroke = Brushes.Black;
        outlinePath.Fill = Brushes.Transparent;

        Children.Add(Outline);
        Children.Add(LockedMarker);
        Children.Add(EditableMarker);
        Children.Add(VisibleMarker);
        Children.Add(CommentsMarker);
    }

    internal override string GetBodyName()
    {
        return base.GetBodyName();
    }

    internal override void SetBodyName(string name)
    {
        // The name is set on the border first and then copied to the path, so both always carry
        // the same name.
        bodyBorder.Name = name;
        outlinePath.Name = bodyBorder.Name;
    }

    protected override void RaisePropertyChanged(LabelElement element, string propertyName)
    {
        base.RaisePropertyChanged(element, propertyName);

        // When the property named by the loaded string changes and an item is attached, the four
        // corner radii and the stroke thickness are converted at 96 dpi from the item's current
        // unit to the element's unit.
        if (propertyName == EmbeddedStringLoader.GetString(381639043) && GetItem() != null)
        {
            RectangleShapeItem shape = GetItem() as RectangleShapeItem;

            shape.CornerRadius.BottomLeft = UnitUtils.ConvertUnit(shape.UnitType, shape.CornerRadius.BottomLeft, GetUnit(), 96);
            shape.CornerRadius.BottomRight = UnitUtils.ConvertUnit(shape.UnitType, shape.CornerRadius.BottomRight, GetUnit(), 96);
            shape.CornerRadius.TopLeft = UnitUtils.ConvertUnit(shape.UnitType, shape.CornerRadius.TopLeft, GetUnit(), 96);
            shape.CornerRadius.TopRight = UnitUtils.ConvertUnit(shape.UnitType, shape.CornerRadius.TopRight, GetUnit(), 96);
            shape.StrokeThickness = UnitUtils.ConvertUnit(shape.UnitType, shape.StrokeThickness, GetUnit(), 96);

            // The unit is recorded only after every value has been converted, because each
            // conversion reads shape.UnitType as its source unit.
            GetItem().UnitType = GetUnit();
        }
    }

    internal override double GetRotationAngle()
    {
        return base.GetRotationAngle();
    }

    internal override void SetRotationAngle(double angle)
    {
        base.SetRotationAngle(angle);

        // The angle is truncated before the test, so 90.7 becomes 90 and gets aliased edges, while
        // 45 gets Unspecified edges. A negative value such as -180 also passes the test.
        if ((int)angle % 90 == 0)
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
        }
        else
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
        }

        // A dotted stroke always forces Unspecified, whatever the angle, overriding the aliased
        // choice made just above.
        if (GetItem() != null && ((RectangleShapeItem)GetItem()).StrokeStyle == StrokeStyle.Dot)
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
        }
    }

    internal override LabelElement CreateCopy()
    {
        // The copy is built fresh, and CopyStateTo carries this element's state over to it.
        RectangleShapeElement copy = new RectangleShapeElement();
        CopyStateTo(copy);
        return copy;
    }

    protected internal override void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        RectangleShapeItem shape = GetItem() as RectangleShapeItem;
        if (shape == null)
        {
            return;
        }

        outlinePath.StrokeThickness = UnitUtils.ToPixels(GetUnit(), shape.StrokeThickness);
        // Rotation is applied before the translation, because the branch below reads it back
        // through GetRotationAngle.
        SetRotationAngle(shape.RotationAngle);

        if (GetRotationAngle() != 0)
        {
            // When rotated, the position is shifted by half the growth of the bounding box. For
            // example, rotated bounds 50 wide for a 100-wide shape move X by -25 units before the
            // conversion to pixels.
            Rect bounds = RotationMath.GetRotatedBounds(new Rect(shape.X, shape.Y, shape.Width, shape.Height), shape.RotationAngle);
            SetTranslationX(UnitUtils.ToPixels(GetUnit(), shape.X + GetOriginX() + (bounds.Width - shape.Width) / 2));
            SetTranslationY(UnitUtils.ToPixels(GetUnit(), shape.Y + GetOriginY() + (bounds.Height - shape.Height) / 2));
        }
        else
        {
            SetTranslationX(UnitUtils.ToPixels(GetUnit(), shape.X + GetOriginX()));
            SetTranslationY(UnitUtils.ToPixels(GetUnit(), shape.Y + GetOriginY()));
        }

        SetBodyWidth(UnitUtils.ToPixels(GetUnit(), shape.Width));
        SetBodyHeight(UnitUtils.ToPixels(GetUnit(), shape.Height));

        // Dash settings change only for a positive thickness; otherwise the previous dash array
        // stays on the path.
        if (shape.StrokeThickness > 0)
        {
            if (shape.StrokeStyle == StrokeStyle.Solid)
            {
                outlinePath.StrokeDashArray = null;
            }
            else if (shape.StrokeStyle == StrokeStyle.Dash)
            {
                // WPF measures dash lengths in multiples of the stroke thickness, so the pattern
                // is divided by it. A pattern of {6, 3} at thickness 3 becomes {2, 1}.
                outlinePath.StrokeDashArray = new DoubleCollection(Array.ConvertAll<float, double>(shape.GetStrokeStylePattern(), value => value / shape.StrokeThickness));
                outlinePath.StrokeDashCap = PenLineCap.Flat;
            }
            else if (shape.StrokeStyle == StrokeStyle.Dot)
            {
                // Zero-length dashes with round caps draw as dots spaced two stroke thicknesses
                // apart.
                DoubleCollection dots = new DoubleCollection();
                dots.Add(0);
                dots.Add(2);
                outlinePath.StrokeDashArray = dots;
                outlinePath.StrokeDashCap = PenLineCap.Round;
            }
        }

        // A non-empty hex string takes precedence over the color value, for both the stroke and
        // the fill.
        outlinePath.Stroke = string.IsNullOrEmpty(shape.StrokeColorHex)
            ? BrushFactory.CreateFrozenBrush(shape.StrokeColor)
            : BrushFactory.CreateFrozenBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString(shape.StrokeColorHex));
        outlinePath.Fill = string.IsNullOrEmpty(shape.FillColorHex)
            ? BrushFactory.CreateFrozenBrush(shape.FillColor)
            : BrushFactory.CreateFrozenBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString(shape.FillColorHex));

        outlinePath.SetCornerRadius(new System.Windows.CornerRadius(
            UnitUtils.ToPixels(GetUnit(), shape.CornerRadius.TopLeft),
            UnitUtils.ToPixels(GetUnit(), shape.CornerRadius.TopRight),
            UnitUtils.ToPixels(GetUnit(), shape.CornerRadius.BottomRight),
            UnitUtils.ToPixels(GetUnit(), shape.CornerRadius.BottomLeft)));

        outlinePath.Visibility = GetItem().Visible ? Visibility.Visible : Visibility.Collapsed;
        // A hidden item collapses its outline and shows a brush sized to the element in its place,
        // so it can still be located.
        bodyBorder.Background = GetItem().Visible ? Brushes.Transparent : ElementBrushes.CreateBorderBrush(Width, Height);

        UpdateMarkers();

        // These calls force the path to remeasure and redraw after its stroke, dashes and corner
        // radii have changed.
        outlinePath.InvalidateMeasure();
        outlinePath.InvalidateArrange();
        outlinePath.InvalidateVisual();
    }

    protected internal override Item ToItemUnits(UnitType unit, int decimals)
    {
        if (GetItem() != null && GetItem() is RectangleShapeItem)
        {
            // The result is a clone, so the attached item keeps its own values.
            RectangleShapeItem shape = GetItem().Clone() as RectangleShapeItem;

            double angle = GetRotationAngle();
            // The angle is rounded to the nearest multiple of GetDecimalPlaces() and then
            // normalized. With a step of 5, 47 becomes round(9.4) × 5 = 45. The element is also
            // re-rotated to the rounded angle.
            angle = NormalizeAngle(GetDecimalPlaces() * (int)Math.Round(angle / GetDecimalPlaces()));
            SetRotationAngle(angle);
            shape.RotationAngle = (int)angle;

            if (shape.RotationAngle != 0)
            {
                // For a rotated shape, X and Y are taken from the rotated bounds of the translated
                // body. This mirrors the offset that UpdateTooltipText applies.
                Rect bounds = RotationMath.GetRotatedBounds(new Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()), shape.RotationAngle);
                shape.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(bounds.X, unit) - GetOriginX(), decimals);
                shape.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(bounds.Y, unit) - GetOriginY(), decimals);
            }
            else
            {
                shape.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationX(), unit) - GetOriginX(), decimals);
                shape.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationY(), unit) - GetOriginY(), decimals);
            }

            // Size is converted from the body's pixels and rounded to the requested number of
            // decimals, just like the position.
            shape.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyWidth(), unit), decimals);
            shape.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyHeight(), unit), decimals);

            return shape;
        }

        // Null is returned when no item is attached or when the item is not a rectangle shape.
        return null;
    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.Rectangle;
    }
}
