/*
 * Shows a table shape item in the label editor by drawing it on a Skia render surface inside a
 * transparent-bordered Border, and keeps that item and the on-screen visual in step. SetItem
 * caches the TableShapeItem, and the sync paths below do little until it is set. Edits flow
 * through RaisePropertyChanged, where rotation-related changes snap the angle to a multiple of 90
 * and write position and size back to the item in label units. UpdateTooltipText goes the other
 * way, pushing the item's size, rotation and position into the viewer, the Body and the
 * transforms. ToItemUnits builds a rounded export copy in a requested unit.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;



#pragma warning disable 1591 // Disable missing XML comment warnings in code

internal sealed class TableShapeElement : LabelElement
{
    /// <summary>
    /// tblViewer draws the item, tblShapeItem is the cached item set by SetItem, and visualHolder
    /// serves as the Body that wraps the viewer.
    /// </summary>
    SkiaRenderSurface tblViewer;
    TableShapeItem tblShapeItem;
    Border visualHolder = new Border();


    public TableShapeElement()
        : base()
    {
        // The same generated id names both the holder and the viewer, and SetBodyName keeps the
        // two names equal afterwards.
        string myName = CreateUniqueId();
        tblViewer = new SkiaRenderSurface();
        tblViewer.Name = myName;
        visualHolder.BorderBrush = Brushes.Transparent;
        visualHolder.Child = tblViewer;
        visualHolder.Name = myName;
        Body = visualHolder;

        Children.Add(visualHolder);

        // Nearest-neighbor scaling keeps the rendered bitmap's pixel edges hard instead of
        // smoothing them when the surface is scaled.
        RenderOptions.SetBitmapScalingMode(tblViewer, BitmapScalingMode.NearestNeighbor);

        //adding outline and markers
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

    internal override void SetBodyName(string value)
    {
        // The holder is renamed first and its name is then copied to the viewer, so the two never
        // differ.
        visualHolder.Name = value;
        tblViewer.Name = visualHolder.Name;
    }

    protected override void RaisePropertyChanged(LabelElement sender, string propertyName)
    {
        base.RaisePropertyChanged(sender, propertyName);
        // This if has no braces, so the whole block below runs only for changes raised by a
        // TableShapeElement and only once an item is cached.
        if (sender is TableShapeElement)

            if (tblShapeItem != null)
            {
                // One specific property change refreshes the viewer's DPI from the current scale
                // factor and redraws it.
                if (propertyName == EmbeddedStringLoader.GetString(381639035))
                {
                    tblViewer.SetDpi(GetScaleFactor());
                    tblViewer.InvalidateVisual();
                }

                bool isRotating = false;
                // Any of these four property names counts as a rotation or geometry change and
                // triggers the snap and write-back below.
                if (propertyName == EmbeddedStringLoader.GetString(381639024) ||
                    propertyName == EmbeddedStringLoader.GetString(381639008) ||
                    propertyName == EmbeddedStringLoader.GetString(381633270) ||
                    propertyName == EmbeddedStringLoader.GetString(381633248))
                {
                    isRotating = true;
                }

                if (isRotating)
                {
                    // Worked snap: 100 becomes 90 and 200 becomes 180. 45 becomes 0 because each
                    // range excludes its lower end, and anything above 315 also falls to 0.
                    double angle = NormalizeAngle(GetRotationAngle());

                    if (angle % 90 != 0)
                    {
                        //round angle to nearest 90 deg.
                        if (angle > 45 && angle <= 135)
                            angle = 90;
                        else if (angle > 135 && angle <= 225)
                            angle = 180;
                        else if (angle > 225 && angle <= 315)
                            angle = 270;
                        else
                            angle = 0;
                    }

                    // The element takes the snapped angle too, so the visual and the item agree.
                    // The int cast is exact because only 0, 90, 180 or 270 can reach it.
                    SetRotationAngle(angle);
                    tblShapeItem.RotationAngle = (int)angle;


                    // At 90 and 270 the item position comes from the rotated bounding box, and at
                    // other angles the translation is used as is.
                    if (angle == 90 || angle == 270)
                    {
                        Rect bbox = RotationMath.GetRotatedBounds(new Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()), angle);
                        // Subtracting the origin turns the absolute pixel position, once converted
                        // to label units, into a label-relative coordinate.
                        tblShapeItem.X = UnitUtils.PixelsToUnit(bbox.X, GetUnit()) - GetOriginX();
                        tblShapeItem.Y = UnitUtils.PixelsToUnit(bbox.Y, GetUnit()) - GetOriginY();

                    }
                    else
                    {
                        tblShapeItem.X = UnitUtils.PixelsToUnit(GetTranslationX(), GetUnit()) - GetOriginX();
                        tblShapeItem.Y = UnitUtils.PixelsToUnit(GetTranslationY(), GetUnit()) - GetOriginY();
                    }

                }

                if (isRotating)
                {
                    // Size is taken from the unrotated body, so the item keeps its own width and
                    // height while RotationAngle carries the turn.
                    tblShapeItem.Width = UnitUtils.PixelsToUnit(GetBodyWidth(), GetUnit());
                    tblShapeItem.Height = UnitUtils.PixelsToUnit(GetBodyHeight(), GetUnit());
                    RefreshDetails();


                }


            }
    }

    internal override LabelElement CreateCopy()
    {
        var clone = new TableShapeElement();
        // The new element gets this element's state through CopyStateTo before it is returned.
        CopyStateTo(clone);
        return clone;
    }


    protected internal override Item GetItem()
    {
        return base.GetItem();
    }


    protected internal override void SetItem(Item item)
    {
        base.SetItem(item);
        tblShapeItem = null;
        // The cast yields null for any item that is not a TableShapeItem, which disables both sync
        // paths.
        tblShapeItem = GetItem() as TableShapeItem;
    }

    protected internal override void UpdateTooltipText()
    {
        // Reload properties from item
        base.UpdateTooltipText();
        if (tblShapeItem != null)
        {
            // The item is put in the element's unit first, so the width and height converted to
            // pixels below are read in that unit.
            tblShapeItem.UnitType = GetUnit();
            tblViewer.Width = UnitUtils.ToPixels(GetUnit(), tblShapeItem.Width);
            tblViewer.Height = UnitUtils.ToPixels(GetUnit(), tblShapeItem.Height);
            // The viewer receives the result of Clone rather than the cached instance.
            tblViewer.SetItem(tblShapeItem.Clone());
            tblViewer.SetDpi(GetScaleFactor());
            tblViewer.InvalidateVisual();


        }

        // Body and element size follow the viewer even when no item is cached.
        Body.Width = tblViewer.Width;
        this.Width = Body.Width;

        Body.Height = tblViewer.Height;
        this.Height = Body.Height;

        // With no item there is nothing to rotate or position, so only the markers refresh.
        if (tblShapeItem == null)
        {
            UpdateMarkers();
            return;
        }

        // Rotate visual
        Rotation.Angle = tblShapeItem.RotationAngle;

        // The rotated bounds shift the translation by half the size difference. For a 100-wide
        // item whose 90-degree bounds are 40 wide, X gains (40 - 100) / 2 = -30 units.
        if (tblShapeItem.RotationAngle != 0)
        {
            var rotBbox = RotationMath.GetRotatedBounds(new Rect(tblShapeItem.X, tblShapeItem.Y, tblShapeItem.Width, tblShapeItem.Height), tblShapeItem.RotationAngle);

            Translation.X = UnitUtils.ToPixels(GetUnit(), tblShapeItem.X + GetOriginX() + (rotBbox.Width - tblShapeItem.Width) / 2);
            Translation.Y = UnitUtils.ToPixels(GetUnit(), tblShapeItem.Y + GetOriginY() + (rotBbox.Height - tblShapeItem.Height) / 2);
        }
        else
        {
            Translation.X = UnitUtils.ToPixels(GetUnit(), tblShapeItem.X + GetOriginX());
            Translation.Y = UnitUtils.ToPixels(GetUnit(), tblShapeItem.Y + GetOriginY());
        }

        // A white or zero-thickness stroke gives the holder a background brush from
        // CreateBorderBrush, sized to the element.
        if (tblShapeItem.StrokeColor == Neodynamic.SDK.Printing.Color.White || tblShapeItem.StrokeThickness == 0)
        {
            visualHolder.Background = ElementBrushes.CreateBorderBrush(Width, Height);
        }

        UpdateMarkers();
    }

    protected internal override Item ToItemUnits(UnitType unitType, int decimals)
    {

        if (tblShapeItem != null)
        {
            // The export copy is built from a clone, so the cached item keeps its values.
            // SetRotationAngle below still snaps the element's own angle as a side effect.
            var targetTblShapeItem = tblShapeItem.Clone() as TableShapeItem;
            double angle = NormalizeAngle(GetRotationAngle());

            if (angle % 90 != 0)
            {
                //round angle to nearest 90 deg.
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
            targetTblShapeItem.RotationAngle = (int)angle;


            if (angle == 90 || angle == 270)
            {
                Rect bbox = RotationMath.GetRotatedBounds(new Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()), angle);

                // Positions and sizes are converted to the requested unit and then rounded to the
                // requested number of decimals.
                targetTblShapeItem.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(bbox.X, unitType) - GetOriginX(), decimals);
                targetTblShapeItem.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(bbox.Y, unitType) - GetOriginY(), decimals);

            }
            else
            {

                targetTblShapeItem.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationX(), unitType) - GetOriginX(), decimals);
                targetTblShapeItem.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationY(), unitType) - GetOriginY(), decimals);
            }

            targetTblShapeItem.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyWidth(), unitType), decimals);
            targetTblShapeItem.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyHeight(), unitType), decimals);
            return targetTblShapeItem;
        }
        // Without a cached item there is nothing to export, and callers get null.
        return null;

    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.TableShape;
    }
}

#pragma warning restore 1591 // Restore missing XML comment warnings in code
