/*
 * Shows a label's ellipse item as a WPF Ellipse inside a Border, which serves as the element's
 * body. UpdateTooltipText copies the item's position, size, rotation, stroke, fill and visibility
 * into the visuals, converting item units to pixels. ToItemUnits goes the other way: it builds a
 * cloned item from the control's pixel translation and size in a requested unit. For rotated
 * items, both directions shift the position by half the difference between the rotated bounds and
 * the item size.
 */
using S = System;
using SW = System.Windows;
using SWC = System.Windows.Controls;
using SWM = System.Windows.Media;
using SWS = System.Windows.Shapes;
using NS = Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;

/// <summary>
/// 	Displays an Ellipse Shape Item
/// </summary>
internal sealed class EllipseItemControl : LabelElement
{
    SWS.Ellipse ellipse;
    System.Windows.Controls.Border border = new System.Windows.Controls.Border();

    public EllipseItemControl() : base()
    {
        ellipse = new SWS.Ellipse();
        // The border gets the same generated name, and SetBodyName keeps the two names equal.
        ellipse.Name = CreateUniqueId();

        border.BorderBrush = SWM.Brushes.Transparent;
        border.Child = ellipse;
        border.Name = ellipse.Name;
        Body = border;

        this.Children.Add(border);

        // These stroke and fill values are placeholders until UpdateTooltipText applies the item's
        // own values.
        ellipse.StrokeThickness = 2;
        ellipse.Stroke = SWM.Brushes.Black;
        ellipse.Fill = SWM.Brushes.Transparent;

        this.Children.Add(Outline);
        this.Children.Add(LockedMarker);
        this.Children.Add(EditableMarker);
        this.Children.Add(VisibleMarker);
        this.Children.Add(CommentsMarker);
    }



    #region EllipseAd props

    internal override string GetBodyName()
    {
        return base.GetBodyName();
    }

    internal override void SetBodyName(string value)
    {
        // The ellipse copies the border's name so both children always carry the same identifier.
        border.Name = value;
        ellipse.Name = border.Name;
    }

    protected override void RaisePropertyChanged(LabelElement changedAd, string optionName)
    {
        base.RaisePropertyChanged(changedAd, optionName);

        // The stroke thickness is converted from the item's current unit to the control's unit at
        // 96 dpi before UnitType is reassigned. If the order were reversed, the conversion would
        // read the new unit as its source and leave the value unchanged.
        if (optionName == EmbeddedStringLoader.GetString(381639043))
            if (GetItem() != null)
            {
                var ri = (GetItem() as NS.EllipseShapeItem);
                ri.StrokeThickness = 
                    Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(ri.UnitType, ri.StrokeThickness, GetUnit(), 96);
                GetItem().UnitType = GetUnit();
            }
    }

    internal override LabelElement CreateCopy()
    {
        EllipseItemControl eAd = new EllipseItemControl();

        // The new control gets this control's state; the constructor only builds default visuals.
        CopyStateTo(eAd);

        return eAd;
    }

    protected internal override void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        var ri = GetItem() as NS.EllipseShapeItem;
        if (ri != null)
        {

            SetRotationAngle(ri.RotationAngle);

            if (GetRotationAngle() != 0.0)
            {
                // With rotation, the translation adds half of (rotated bounds size minus item
                // size). For example, a bounds width of 3 and an item width of 2 shift X by 0.5
                // units before the conversion to pixels.
                var rotatedBounds = RotationMath.GetRotatedBounds(new SW.Rect(ri.X, ri.Y, ri.Width, ri.Height), ri.RotationAngle);

                SetTranslationX(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(GetUnit(), ri.X  + GetOriginX() + (rotatedBounds.Width - ri.Width) / 2));
                SetTranslationY(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(GetUnit(), ri.Y  + GetOriginY() + (rotatedBounds.Height - ri.Height) / 2));
                    
            }
            else
            {
                SetTranslationX(UnitUtils.ToPixels(GetUnit(), ri.X + GetOriginX())); 
                SetTranslationY(UnitUtils.ToPixels(GetUnit(), ri.Y + GetOriginY())); 
            }

            SetBodyWidth(UnitUtils.ToPixels(GetUnit(), ri.Width));
            SetBodyHeight(UnitUtils.ToPixels(GetUnit(), ri.Height));

            // When the thickness is not positive, the dash settings from an earlier update are
            // left as they were.
            if (ri.StrokeThickness > 0)
            {
                //Stroke Style
                if (ri.StrokeStyle == NS.StrokeStyle.Solid) ellipse.StrokeDashArray = null;
                else if (ri.StrokeStyle == NS.StrokeStyle.Dash)
                {
                    // WPF measures StrokeDashArray entries in multiples of the stroke thickness,
                    // so each pattern length is divided by the thickness. For example, a pattern
                    // value of 4 with thickness 2 becomes 2.
                    ellipse.StrokeDashArray = new SWM.DoubleCollection(S.Array.ConvertAll<float, double>(ri.GetStrokeStylePattern(), (S.Converter<float, double>)((float e) =>
                         {
                             return e / ri.StrokeThickness;
                         })));
                    ellipse.StrokeDashCap = SWM.PenLineCap.Flat;
                }
                else if (ri.StrokeStyle == NS.StrokeStyle.Dot)
                {
                    //dot
                    ellipse.StrokeDashArray = new SWM.DoubleCollection { 0, 2 };
                    // A zero-length dash with a round cap draws a dot, and the gap of 2 places the
                    // dots two thicknesses apart.
                    ellipse.StrokeDashCap = SWM.PenLineCap.Round;
                }
            }
            // A non-empty hex string takes precedence over the StrokeColor value; FillColorHex
            // works the same way below.
            ellipse.Stroke = S.String.IsNullOrEmpty(ri.StrokeColorHex) ? BrushFactory.CreateFrozenBrush(ri.StrokeColor) :
                BrushFactory.CreateFrozenBrush((SWM.Color)SWM.ColorConverter.ConvertFromString(ri.StrokeColorHex));
            ellipse.StrokeThickness = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(GetUnit(), ri.StrokeThickness);

            ellipse.Fill = S.String.IsNullOrEmpty(ri.FillColorHex) ? BrushFactory.CreateFrozenBrush(ri.FillColor) :
                BrushFactory.CreateFrozenBrush((SWM.Color)SWM.ColorConverter.ConvertFromString(ri.FillColorHex));

            // A hidden item collapses the ellipse, and the border shows a placeholder brush sized
            // to the control, so the element stays visible in the editor.
            ellipse.Visibility = (GetItem().Visible) ? SW.Visibility.Visible : SW.Visibility.Collapsed;

            border.Background =
                (GetItem().Visible) ? SWM.Brushes.Transparent : ElementBrushes.CreateBorderBrush(Width, Height);

            UpdateMarkers();
        }
    }

    protected internal override NS.Item ToItemUnits(NS.UnitType unitType, int dpi)
    {
        if (GetItem() != null && GetItem() is NS.EllipseShapeItem)
        {
            // The item is cloned, so the live item keeps its values and the caller gets a separate
            // object.
            NS.EllipseShapeItem ri = GetItem().Clone() as NS.EllipseShapeItem;

            double rotationValue = GetRotationAngle();
            // The angle is snapped to a multiple of GetDecimalPlaces() and normalized. For
            // example, with a step of 1, an angle of 44.6 becomes 45. The snapped angle is written
            // back, so the control matches the returned item.
            rotationValue = NormalizeAngle(GetDecimalPlaces() * (int)S.Math.Round(rotationValue/GetDecimalPlaces()));
            SetRotationAngle(rotationValue);

            // The int cast truncates any fraction left after normalization.
            ri.RotationAngle =(int) rotationValue;
            if (ri.RotationAngle != 0)
            {
                // The rotated bounds of the pixel rectangle supply X and Y, which reverses the
                // offset that UpdateTooltipText applies for rotated items.
                SW.Rect rotatedBounds = RotationMath.GetRotatedBounds(new SW.Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()),
                    ri.RotationAngle);
                
                ri.X =
                    DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(rotatedBounds.X, unitType) - GetOriginX(), dpi);

                ri.Y =
                    DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(rotatedBounds.Y, unitType) - GetOriginY(), dpi);
            }
            else
            {
                ri.X =
                   DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationX(), unitType) - GetOriginX(), dpi);

                ri.Y =
                    DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationY(), unitType) - GetOriginY(), dpi);
            }

            // Width and height are always taken unrotated from the body size, whatever the angle.
            ri.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyWidth(), unitType), dpi);
            ri.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyHeight(), unitType), dpi);

            return ri;
        }
        // Returns null when there is no item or the item is not an ellipse shape.
        return null;
    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.Ellipse;
    }

    #endregion

}
