/*
 * Keeps the editor's outline elements for label items on one WPF canvas, with a single
 * HighlightBorder selection frame that always stays as the last child. The constructor adds the
 * frame first, and AddElement inserts each new outline just before it. This lets PlaceLastElement,
 * ResizeLastElement and RemoveExtraElements find the frame at the last index, and lets the Update
 * methods treat every index below Count - 1 as an outline. Callers look up an outline's index by
 * name with the Find methods, then pass that index to an Update or Set method. The shared color,
 * font and border fields are pushed into the children both when they are created and later through
 * the Apply methods.
 */
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

internal sealed class LabelCanvas : Canvas
{
    /// <summary>
    /// The selection frame. It is the canvas's first child at construction and stays last because
    /// every outline is inserted before it.
    /// </summary>
    HighlightBorder frame = new HighlightBorder();
    /// <summary>
    /// Opaque green (alpha 255, red 0, green 255, blue 0), passed as the first handle color to new
    /// outlines and by ApplyColorsToElements.
    /// </summary>
    internal Color primaryColor = Color.FromArgb(255, 0, 255, 0);
    internal Color highlightColor = Colors.Red;
    /// <summary>
    /// Passed as every handle color, except the outline color, when an item is locked or not
    /// resizable.
    /// </summary>
    internal Color lockedColor = Colors.Black;
    internal Color outlineColor = Colors.Black;
    /// <summary>
    /// The family name comes from the embedded string table. ApplyFontToElements reapplies it with
    /// the size and text color below after any of them changes.
    /// </summary>
    internal FontFamily defaultFontFamily = new FontFamily(EmbeddedStringLoader.GetString(381636639));
    internal double defaultFontSize = 11;
    internal Color defaultTextColor = Colors.Black;
    /// <summary>
    /// Passed to each outline's label-visibility setter; ApplyBordersToElements pushes a changed
    /// value to existing children.
    /// </summary>
    internal bool isBorderVisible = true;

    public LabelCanvas()
    {
        this.Children.Add(frame);
    }

    internal HighlightBorder GetFrame()
    {
        return frame;
    }

    /// <summary>
    /// Collapses every child, the selection frame included, so HasVisibleElement returns false
    /// afterwards until something is shown again.
    /// </summary>
    internal void HideAllElements()
    {
        foreach (UIElement o in this.Children)
        {
            o.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Sizes and moves the last child and makes it visible, but only when that child is a
    /// HighlightBorder. Any other element in the last slot is left unchanged.
    /// </summary>
    internal void PlaceLastElement(Size p_size, Point p_point)
    {
        //always get the last visual item. Order matters!
        UIElement elem = this.Children[this.Children.Count - 1];

        if (elem is HighlightBorder)
        {
            ((HighlightBorder)elem).Width = p_size.Width;
            ((HighlightBorder)elem).Height = p_size.Height;

            ((HighlightBorder)elem).SetValue(Canvas.LeftProperty, p_point.X);
            ((HighlightBorder)elem).SetValue(Canvas.TopProperty, p_point.Y);

            elem.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Changes only the size of the last child when it is the HighlightBorder frame; position and
    /// visibility stay as they were.
    /// </summary>
    internal void ResizeLastElement(Size p_size)
    {
        //always get the last visual item. Order matters!
        UIElement elem = this.Children[this.Children.Count - 1];

        if (elem is HighlightBorder)
        {
            ((HighlightBorder)elem).Width = p_size.Width;
            ((HighlightBorder)elem).Height = p_size.Height;
        }
    }

    /// <summary>
    /// Returns true on the first visible child of any kind, the selection frame included, and false
    /// on an empty canvas.
    /// </summary>
    internal bool HasVisibleElement()
    {
        foreach (UIElement o in this.Children)
        {
            if (o.Visibility == Visibility.Visible)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the frame's attached Canvas.Left and Canvas.Top values, which are NaN in WPF until set
    /// (for example by PlaceLastElement). ActualWidth and ActualHeight reflect the last layout
    /// pass, so a size set just before may not show yet.
    /// </summary>
    internal Rect GetFrameBounds()
    {
        double X = (double)frame.GetValue(Canvas.LeftProperty);
        double Y = (double)frame.GetValue(Canvas.TopProperty);
        double W = frame.ActualWidth;
        double H = frame.ActualHeight;

        return new Rect(X, Y, W, H);
    }

    /// <summary>
    /// Removes everything before the last child, keeping only the selection frame. With one child
    /// or none, nothing is removed.
    /// </summary>
    internal void RemoveExtraElements()
    {
        if (this.Children.Count > 1)
        {
            Children.RemoveRange(0, this.Children.Count - 1);
        }
    }

    /// <summary>
    /// Inserting at Count - 1 puts the new outline just before the frame, keeping the frame last.
    /// An ElementKind not tested here adds nothing.
    /// </summary>
    internal void AddElement(ElementKind p_elementKind)
    {
        if (p_elementKind == ElementKind.Text)
        {
            var txtItem = new RotationDial();

            txtItem.SetHandleColors(primaryColor, highlightColor, lockedColor, outlineColor);
            txtItem.SetLabelsVisible(isBorderVisible);
            txtItem.ApplyFont(defaultFontFamily, defaultFontSize, defaultTextColor);

            // The new outline's index equals the child count before the insert minus one, so the
            // first outline added goes to index 0.
            this.Children.Insert(this.Children.Count - 1, txtItem);
        }
        else if (p_elementKind == ElementKind.Line)
        {
            var lineItem = new AngleIndicator();
            lineItem.ApplyHandleColors(primaryColor, highlightColor, lockedColor);
            lineItem.SetLabelVisible(isBorderVisible);

            lineItem.SetLabelStyle(defaultFontFamily, defaultFontSize, defaultTextColor);

            this.Children.Insert(this.Children.Count - 1, lineItem);
        }
        else if (p_elementKind == ElementKind.Box)
        {
            var shapeItem = new ShapeElement();
            shapeItem.SetHandleColors(primaryColor, highlightColor, lockedColor, outlineColor);

            this.Children.Insert(this.Children.Count - 1, shapeItem);
        }
        else if (p_elementKind == ElementKind.Table)
        {
            var tableItem = new RulerControl();
            tableItem.SetColors(primaryColor, highlightColor, lockedColor, outlineColor);
            tableItem.SetUnitLabelsVisible(isBorderVisible);

            tableItem.SetFont(defaultFontFamily, defaultFontSize, defaultTextColor);

            this.Children.Insert(this.Children.Count - 1, tableItem);
        }
        else if (p_elementKind == ElementKind.Oval)
        {
            var ovalItem = new RulerDefaults();
            ovalItem.SetHandleColors(primaryColor, highlightColor, lockedColor, outlineColor);

            this.Children.Insert(this.Children.Count - 1, ovalItem);
        }
    }

    /// <summary>
    /// Positions and sizes the RotationDial at the given index, shows it, and labels it with p_x
    /// and p_y converted from pixels to the chosen unit. An index outside 0..Count-2, or a child of
    /// another type, makes the call do nothing.
    /// </summary>
    internal void UpdateTextElement(int p_selEditorItemIndex, Size p_size, Point p_point, double p_x, double p_y, UnitType p_unitType, int p_lenPrecision, Item p_item)
    {
        RotationDial objOutline = null;

        //lenght frame minus one because the last one is the SelectionFrame, that is always set to hide/collapsed unless being used!
        int lenFrame = this.Children.Count - 1;

        if (p_selEditorItemIndex >= 0 && p_selEditorItemIndex < lenFrame)
        {
            objOutline = this.Children[p_selEditorItemIndex] as RotationDial;
        }

        if (objOutline != null)
        {
            objOutline.Width = p_size.Width;
            objOutline.Height = p_size.Height;

            objOutline.SetValue(Canvas.LeftProperty, p_point.X);
            objOutline.SetValue(Canvas.TopProperty, p_point.Y);

            objOutline.Visibility = Visibility.Visible;

            // Builds the number format from the base embedded string, and, when precision is above
            // zero, a separator string plus the base string padded with '0' characters to a total
            // length of p_lenPrecision.
            string format = EmbeddedStringLoader.GetString(381638608) + (p_lenPrecision > 0 ? EmbeddedStringLoader.GetString(381638870) + EmbeddedStringLoader.GetString(381638608).PadRight(p_lenPrecision, '0') : string.Empty);

            objOutline.SetLabels(
                UnitUtils.PixelsToUnit(p_x, p_unitType).ToString(format),
                UnitUtils.PixelsToUnit(p_y, p_unitType).ToString(format));

            // Resets every outline to the shared colors first, so the locked colors set just below
            // on this one are not overwritten.
            ApplyColorsToElements();

            if (p_item != null)
            {
                if (p_item.Locked || !p_item.Resizable)
                {
                    objOutline.SetHandleColors(lockedColor, lockedColor, lockedColor, outlineColor);
                }
            }
        }
    }

    /// <summary>
    /// Sets the angle of the RotationDial at the index; a bad index or a child of another type is
    /// ignored.
    /// </summary>
    internal void SetTextElementSpacing(int p_selEditorItemIndex, double p_value)
    {
        RotationDial objOutline = null;

        int lenFrame = this.Children.Count - 1;

        if (p_selEditorItemIndex >= 0 && p_selEditorItemIndex < lenFrame)
        {
            objOutline = this.Children[p_selEditorItemIndex] as RotationDial;
        }

        if (objOutline != null)
        {
            objOutline.SetAngle(p_value);
        }
    }

    /// <summary>
    /// Returns the index of the first RotationDial whose Name equals p_name, or -1. The result can
    /// be passed straight to UpdateTextElement or SetTextElementSpacing.
    /// </summary>
    internal int FindTextElementIndex(string p_name)
    {
        int count = this.Children.Count;

        for (int i = 0; i < count; i++)
        {
            UIElement child = this.Children[i];
            if (child is RotationDial textElement)
            {
                if (textElement.Name == p_name)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Works like UpdateTextElement for a RulerControl. It also draws the scale from a
    /// TableShapeItem's column widths and row heights.
    /// </summary>
    internal void UpdateTableElement(int p_selEditorItemIndex, Size p_size, Point p_point, double p_x, double p_y, UnitType p_unitType, int p_lenPrecision, Item p_item, double p_zoom)
    {
        RulerControl objTableOutline = null;

        //lenght frame minus one because the last one is the SelectionFrame, that is always set to hide/collapsed unless being used!
        int lenFrame = this.Children.Count - 1;

        if (p_selEditorItemIndex >= 0 && p_selEditorItemIndex < lenFrame)
        {
            objTableOutline = this.Children[p_selEditorItemIndex] as RulerControl;
        }

        if (objTableOutline != null)
        {
            objTableOutline.Width = p_size.Width;
            objTableOutline.Height = p_size.Height;

            objTableOutline.SetValue(Canvas.LeftProperty, p_point.X);
            objTableOutline.SetValue(Canvas.TopProperty, p_point.Y);

            objTableOutline.Visibility = Visibility.Visible;

            string format = EmbeddedStringLoader.GetString(381638608) + (p_lenPrecision > 0 ? EmbeddedStringLoader.GetString(381638870) + EmbeddedStringLoader.GetString(381638608).PadRight(p_lenPrecision, '0') : string.Empty);

            objTableOutline.SetLabels(
                UnitUtils.PixelsToUnit(p_x, p_unitType).ToString(format),
                UnitUtils.PixelsToUnit(p_y, p_unitType).ToString(format));

            ApplyColorsToElements();

            if (p_item != null)
            {
                if (p_item.Locked || !p_item.Resizable)
                {
                    objTableOutline.SetColors(lockedColor, lockedColor, lockedColor, outlineColor);
                }

                if (p_item is TableShapeItem tableShapeItem)
                {
                    // Each column width and row height is multiplied by p_zoom and then converted
                    // to pixels in place in the returned arrays. For example, at zoom 2 a width of
                    // 1.5 becomes ToPixels(unit, 3.0).
                    var columnsWith = tableShapeItem.GetColumnsSize();
                    var rowsHeight = tableShapeItem.GetRowsSize();
                    for (int i = 0; i < columnsWith.Length; i++)
                    {
                        columnsWith[i] = UnitUtils.ToPixels(p_unitType, (columnsWith[i] * p_zoom));
                    }

                    for (int j = 0; j < rowsHeight.Length; j++)
                    {
                        rowsHeight[j] = UnitUtils.ToPixels(p_unitType, (rowsHeight[j] * p_zoom));
                    }

                    // Stroke thickness is converted to pixels without the zoom factor, while the
                    // zoom itself is passed along to DrawScale.
                    objTableOutline.DrawScale(columnsWith, rowsHeight, UnitUtils.ToPixels(p_unitType, tableShapeItem.StrokeThickness), p_unitType, p_lenPrecision, p_zoom);
                }
            }
        }
    }

    /// <summary>
    /// Sets the angle of the RulerControl at the index; a bad index or a child of another type does
    /// nothing.
    /// </summary>
    internal void SetTableElementRotation(int p_selEditorItemIndex, double p_angle)
    {
        RulerControl objTableOutline = null;

        int lenFrame = this.Children.Count - 1;

        if (p_selEditorItemIndex >= 0 && p_selEditorItemIndex < lenFrame)
        {
            objTableOutline = this.Children[p_selEditorItemIndex] as RulerControl;
        }

        if (objTableOutline != null)
        {
            objTableOutline.SetAngle(p_angle);
        }
    }

    /// <summary>
    /// Returns the first RulerControl whose Name matches, or -1, for use with UpdateTableElement
    /// and SetTableElementRotation.
    /// </summary>
    internal int FindTableElementIndex(string p_name)
    {
        int count = this.Children.Count;

        for (int i = 0; i < count; i++)
        {
            UIElement child = this.Children[i];
            if (child is RulerControl tableElement)
            {
                if (tableElement.Name == p_name)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Moves both ends of the AngleIndicator at the index, shows it, and labels it with the
    /// distance between the endpoints converted to the chosen unit.
    /// </summary>
    internal void UpdateDimensionLine(int p_selEditorItemIndex, double p_x1, double p_y1, double p_x2, double p_y2, UnitType p_unitType, int p_lenPrecision, Item p_item)
    {
        AngleIndicator objLine = null;

        //lenght frame minus one because the last one is the SelectionFrame, that is always set to hide/collapsed unless being used!
        int lenFrame = this.Children.Count - 1;

        if (p_selEditorItemIndex >= 0 && p_selEditorItemIndex < lenFrame)
        {
            objLine = this.Children[p_selEditorItemIndex] as AngleIndicator;
        }

        if (objLine != null)
        {
            objLine.UpdatePositions(p_x1, p_y1, p_x2, p_y2);

            objLine.Visibility = Visibility.Visible;

            double dx = p_x1 - p_x2;
            double dy = p_y1 - p_y2;
            // Euclidean distance in pixels. For example, (0,0) to (3,4) gives 5 before unit
            // conversion.
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
            {
                length = dx != 0 ? dx : dy;
            }

            // Unlike the text and table formats, this one always appends the padded part. With
            // precision 0 or less, PadRight adds nothing.
            string format = EmbeddedStringLoader.GetString(381639002) + EmbeddedStringLoader.GetString(381638608).PadRight(p_lenPrecision, '0');

            objLine.SetLabelText(UnitUtils.PixelsToUnit(length, p_unitType).ToString(format));

            ApplyColorsToElements();

            if (p_item != null)
            {
                if (p_item.Locked || !p_item.Resizable)
                {
                    // Applied after ApplyColorsToElements, so this line alone shows the locked
                    // colors.
                    objLine.ApplyHandleColors(lockedColor, lockedColor, lockedColor);
                }
            }
        }
    }

    /// <summary>
    /// Sizes, moves and shows the ShapeElement at the index; only geometry is updated here, with no
    /// labels or colors.
    /// </summary>
    internal void UpdateBoxElement(int p_selEditorItemIndex, Size p_size, Point p_point)
    {
        ShapeElement objShape = null;

        int lenFrame = this.Children.Count - 1;

        if (p_selEditorItemIndex >= 0 && p_selEditorItemIndex < lenFrame)
        {
            objShape = this.Children[p_selEditorItemIndex] as ShapeElement;
        }

        if (objShape != null)
        {
            objShape.Width = p_size.Width;
            objShape.Height = p_size.Height;

            objShape.SetValue(Canvas.LeftProperty, p_point.X);
            objShape.SetValue(Canvas.TopProperty, p_point.Y);

            objShape.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Same as UpdateBoxElement but for a RulerDefaults child; an index that is out of range or of
    /// the wrong type is ignored.
    /// </summary>
    internal void UpdateOvalElement(int p_selEditorItemIndex, Size p_size, Point p_point)
    {
        RulerDefaults objShape = null;

        int lenFrame = this.Children.Count - 1;

        if (p_selEditorItemIndex >= 0 && p_selEditorItemIndex < lenFrame)
        {
            objShape = this.Children[p_selEditorItemIndex] as RulerDefaults;
        }

        if (objShape != null)
        {
            objShape.Width = p_size.Width;
            objShape.Height = p_size.Height;

            objShape.SetValue(Canvas.LeftProperty, p_point.X);
            objShape.SetValue(Canvas.TopProperty, p_point.Y);

            objShape.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Pushes the current default font, size and text color to the existing RotationDial,
    /// RulerControl and AngleIndicator children. Other child types keep their current font.
    /// </summary>
    internal void ApplyFontToElements()
    {
        foreach (UIElement o in this.Children)
        {
            if (o is RotationDial)
            {
                ((RotationDial)o).ApplyFont(defaultFontFamily, defaultFontSize, defaultTextColor);
            }
            else if (o is RulerControl)
            {
                ((RulerControl)o).SetFont(defaultFontFamily, defaultFontSize, defaultTextColor);
            }
            else if (o is AngleIndicator)
            {
                ((AngleIndicator)o).SetLabelStyle(defaultFontFamily, defaultFontSize, defaultTextColor);
            }
        }
    }

    /// <summary>
    /// Resets the handle colors on RotationDial, AngleIndicator, ShapeElement and RulerControl
    /// children from the shared fields. AngleIndicator takes no outline color.
    /// </summary>
    internal void ApplyColorsToElements()
    {
        foreach (UIElement o in this.Children)
        {
            if (o is RotationDial)
            {
                ((RotationDial)o).SetHandleColors(primaryColor, highlightColor, lockedColor, outlineColor);
            }
            else if (o is AngleIndicator)
            {
                ((AngleIndicator)o).ApplyHandleColors(primaryColor, highlightColor, lockedColor);
            }
            else if (o is ShapeElement)
            {
                ((ShapeElement)o).SetHandleColors(primaryColor, highlightColor, lockedColor, outlineColor);
            }
            else if (o is RulerControl)
            {
                ((RulerControl)o).SetColors(primaryColor, highlightColor, lockedColor, outlineColor);
            }
        }
    }

    /// <summary>
    /// Applies isBorderVisible to the label visibility of the RotationDial, AngleIndicator and
    /// RulerControl children.
    /// </summary>
    internal void ApplyBordersToElements()
    {
        foreach (UIElement o in this.Children)
        {
            if (o is RotationDial)
            {
                ((RotationDial)o).SetLabelsVisible(isBorderVisible);
            }
            else if (o is AngleIndicator)
            {
                ((AngleIndicator)o).SetLabelVisible(isBorderVisible);
            }
            else if (o is RulerControl)
            {
                ((RulerControl)o).SetUnitLabelsVisible(isBorderVisible);
            }
        }
    }
}
