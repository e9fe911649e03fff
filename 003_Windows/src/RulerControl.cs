/*
 * Draws a rotatable overlay for a selected item: a dashed border, eight square handles on the
 * corners and edge midpoints, a round knob above the top edge, a top label and a rotated side
 * label, and a canvas of boundary ticks and size labels. One RotateTransform about the centre
 * turns the whole control; SetAngle also counter-rotates the handles and tags them and every tick
 * with the angle. DrawScale rebuilds the ticks and size labels from row and column sizes, then
 * retags them through RotateTicks. Mouse-up on a tick is raised again as MouseUp from this
 * control. Label offsets are recomputed whenever either label changes size.
 */
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using System;
using System.Text;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using Color = System.Windows.Media.Color;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using TextAlignment = System.Windows.TextAlignment;
using TextTrimming = System.Windows.TextTrimming;

internal sealed class RulerControl : Grid
{

    /// <summary>
    /// Shared by the whole control and read back by GetAngle; SetAngle changes its Angle, and its
    /// inverse counter-rotates the handles.
    /// </summary>
    RotateTransform rotateTransform = new RotateTransform();

    /// <summary>
    /// Per-instance suffix appended to the control name and to every handle and tick name, so that
    /// several rulers in one tree get distinct names.
    /// </summary>
    string id = string.Empty;

    /// <summary>
    /// Font state kept by ApplyFont and replaced by SetFont, so that labels created later by
    /// DrawScale pick up the current font.
    /// </summary>
    FontFamily fontFamily = new FontFamily(EmbeddedStringLoader.GetString(381636639));
    double fontSize = 11;
    Brush foreground = Brushes.Black;

    /// <summary>
    /// Horizontal shift applied after the side label's 270° rotation; UpdateLabelOffsets sets its X
    /// from the label's measured size.
    /// </summary>
    TranslateTransform sideLabelOffset = new TranslateTransform();

    /// <summary>
    /// Opaque green fill for the handles, the knob and the ticks, with opaque red as their hover
    /// fill.
    /// </summary>
    Color handleFillColor = Color.FromArgb(255, 0, 255, 0);

    Color handleHoverColor = Color.FromArgb(255, 255, 0, 0);
    Rectangle border = new Rectangle();
    double strokeThickness = 1;

    ShapeCanvas topLeftHandle = new ShapeCanvas();
    ShapeCanvas leftCenterHandle = new ShapeCanvas();

    ShapeCanvas rightCenterHandle = new ShapeCanvas();

    ShapeCanvas topRightHandle = new ShapeCanvas();

    ShapeCanvas bottomRightHandle = new ShapeCanvas();

    ShapeCanvas topCenterHandle = new ShapeCanvas();
    ShapeCanvas bottomLeftHandle = new ShapeCanvas();
    ShapeCanvas bottomCenterHandle = new ShapeCanvas();
    StrokeFillEllipse knob = new StrokeFillEllipse();
    /// <summary>
    /// Knob and handle sizes in device-independent pixels; the negative margins and tick positions
    /// below are derived from them.
    /// </summary>
    double knobSize = 10;
    double handleSize = 8;
    System.Windows.Controls.TextBlock topLabel = new System.Windows.Controls.TextBlock();
    System.Windows.Controls.TextBlock sideLabel = new System.Windows.Controls.TextBlock();
    Canvas scaleCanvas = new Canvas();
    /// <summary>
    /// Tracks only SetKnobEnabled; SetHandleVisible changes the knob's visibility without updating
    /// this flag.
    /// </summary>
    bool knobEnabled = true;
    public RulerControl()
    {
        SnapsToDevicePixels = true;
        // Starts collapsed, so it takes no layout space until a caller makes it visible.
        Visibility = Visibility.Collapsed;
        id = Guid.NewGuid().ToString().Replace(EmbeddedStringLoader.GetString(381637155), string.Empty);

        BuildLayout();
        // Rotation is about the control's centre, so turning it does not move its middle point.
        RenderTransformOrigin = new Point(0.5, 0.5);
        RenderTransform = rotateTransform;
        // Label sizes are only known after layout, so offsets are recomputed from SizeChanged and
        // not at construction.
        topLabel.SizeChanged += OnTopLabelSizeChanged;
        sideLabel.SizeChanged += OnSideLabelSizeChanged;
    }

    void BuildLayout()
    {
        // The control name is a loaded prefix plus id.
        Name = EmbeddedStringLoader.GetString(381638872) + id;

        RowDefinitions.Add(new RowDefinition());
        RowDefinitions.Add(new RowDefinition());
        RowDefinitions.Add(new RowDefinition());

        ColumnDefinitions.Add(new ColumnDefinition());
        ColumnDefinitions.Add(new ColumnDefinition());
        ColumnDefinitions.Add(new ColumnDefinition());

        border.Stroke = Brushes.Black;
        border.StrokeThickness = 1;

        // Dash pattern of 5 units drawn and 5 units skipped, in units of stroke thickness.
        DoubleCollection myDoubleCollection = new DoubleCollection();
        myDoubleCollection.Add(5);
        myDoubleCollection.Add(5);
        border.StrokeDashArray = myDoubleCollection;

        // Every child except scaleCanvas spans all three rows and columns, so each one positions
        // itself within the full area by alignment and margin alone.
        SetRowSpan(border, 3);
        SetColumnSpan(border, 3);
        Children.Add(border);

        //TopLeft Handle
        topLeftHandle.Width = handleSize;
        topLeftHandle.Height = handleSize;
        // A margin of -4 on an 8 px handle enlarges its layout slot by 4 px on each side, so a
        // Left/Top handle sits at (-4,-4) and its centre falls on the corner.
        topLeftHandle.Margin = new Thickness(-handleSize / 2);
        topLeftHandle.SetStrokeThickness(strokeThickness);
        topLeftHandle.SetFillColor(handleFillColor);
        topLeftHandle.SetHoverFillColor(handleHoverColor);
        topLeftHandle.HorizontalAlignment = HorizontalAlignment.Left;
        topLeftHandle.VerticalAlignment = VerticalAlignment.Top;
        // Each handle name is its PrefixChecks key, a loaded separator and id; SetHandleVisible
        // matches on the same keys without the suffix.
        topLeftHandle.SetElementName(PrefixChecks.EncodedSettingTwo + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(topLeftHandle, 3);
        SetColumnSpan(topLeftHandle, 3);
        Children.Add(topLeftHandle);

        //TopCenter Handle
        topCenterHandle.Width = handleSize;
        topCenterHandle.Height = handleSize;
        topCenterHandle.Margin = new Thickness(-handleSize / 2);
        topCenterHandle.SetStrokeThickness(strokeThickness);
        topCenterHandle.SetFillColor(handleFillColor);
        topCenterHandle.SetHoverFillColor(handleHoverColor);
        topCenterHandle.HorizontalAlignment = HorizontalAlignment.Center;
        topCenterHandle.VerticalAlignment = VerticalAlignment.Top;
        topCenterHandle.SetElementName(PrefixChecks.EncodedSettingThree + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(topCenterHandle, 3);
        SetColumnSpan(topCenterHandle, 3);
        Children.Add(topCenterHandle);

        //LeftCenter Handle
        leftCenterHandle.Width = handleSize;
        leftCenterHandle.Height = handleSize;
        leftCenterHandle.Margin = new Thickness(-handleSize / 2);
        leftCenterHandle.SetStrokeThickness(strokeThickness);
        leftCenterHandle.SetFillColor(handleFillColor);
        leftCenterHandle.SetHoverFillColor(handleHoverColor);
        leftCenterHandle.HorizontalAlignment = HorizontalAlignment.Left;
        leftCenterHandle.VerticalAlignment = VerticalAlignment.Center;
        leftCenterHandle.SetElementName(PrefixChecks.EncodedSettingNine + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(leftCenterHandle, 3);
        SetColumnSpan(leftCenterHandle, 3);
        Children.Add(leftCenterHandle);

        //TopRight Handle
        topRightHandle.Width = handleSize;
        topRightHandle.Height = handleSize;
        topRightHandle.Margin = new Thickness(-handleSize / 2);
        topRightHandle.SetStrokeThickness(strokeThickness);
        topRightHandle.SetFillColor(handleFillColor);
        topRightHandle.SetHoverFillColor(handleHoverColor);
        topRightHandle.HorizontalAlignment = HorizontalAlignment.Right;
        topRightHandle.VerticalAlignment = VerticalAlignment.Top;
        topRightHandle.SetElementName(PrefixChecks.EncodedSettingFour + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(topRightHandle, 3);
        SetColumnSpan(topRightHandle, 3);
        Children.Add(topRightHandle);

        //BottomLeft Handle
        bottomLeftHandle.Width = handleSize;
        bottomLeftHandle.Height = handleSize;
        bottomLeftHandle.Margin = new Thickness(-handleSize / 2);
        bottomLeftHandle.SetStrokeThickness(strokeThickness);
        bottomLeftHandle.SetFillColor(handleFillColor);
        bottomLeftHandle.SetHoverFillColor(handleHoverColor);
        bottomLeftHandle.HorizontalAlignment = HorizontalAlignment.Left;
        bottomLeftHandle.VerticalAlignment = VerticalAlignment.Bottom;
        bottomLeftHandle.SetElementName(PrefixChecks.EncodedSettingEight + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(bottomLeftHandle, 3);
        SetColumnSpan(bottomLeftHandle, 3);
        Children.Add(bottomLeftHandle);

        //RightCenter Handle
        rightCenterHandle.Width = handleSize;
        rightCenterHandle.Height = handleSize;
        rightCenterHandle.Margin = new Thickness(-handleSize / 2);
        rightCenterHandle.SetStrokeThickness(strokeThickness);
        rightCenterHandle.SetFillColor(handleFillColor);
        rightCenterHandle.SetHoverFillColor(handleHoverColor);
        rightCenterHandle.HorizontalAlignment = HorizontalAlignment.Right;
        rightCenterHandle.VerticalAlignment = VerticalAlignment.Center;
        rightCenterHandle.SetElementName(PrefixChecks.EncodedSettingFive + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(rightCenterHandle, 3);
        SetColumnSpan(rightCenterHandle, 3);
        Children.Add(rightCenterHandle);

        //BottomCenter Handle
        bottomCenterHandle.Width = handleSize;
        bottomCenterHandle.Height = handleSize;
        bottomCenterHandle.Margin = new Thickness(-handleSize / 2);
        bottomCenterHandle.SetStrokeThickness(strokeThickness);
        bottomCenterHandle.SetFillColor(handleFillColor);
        bottomCenterHandle.SetHoverFillColor(handleHoverColor);
        bottomCenterHandle.HorizontalAlignment = HorizontalAlignment.Center;
        bottomCenterHandle.VerticalAlignment = VerticalAlignment.Bottom;
        bottomCenterHandle.SetElementName(PrefixChecks.EncodedSettingSeven + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(bottomCenterHandle, 3);
        SetColumnSpan(bottomCenterHandle, 3);
        Children.Add(bottomCenterHandle);

        //BottomRight Handle
        bottomRightHandle.Width = handleSize;
        bottomRightHandle.Height = handleSize;
        bottomRightHandle.Margin = new Thickness(-handleSize / 2);
        bottomRightHandle.SetStrokeThickness(strokeThickness);
        bottomRightHandle.SetFillColor(handleFillColor);
        bottomRightHandle.SetHoverFillColor(handleHoverColor);
        bottomRightHandle.HorizontalAlignment = HorizontalAlignment.Right;
        bottomRightHandle.VerticalAlignment = VerticalAlignment.Bottom;
        bottomRightHandle.SetElementName(PrefixChecks.EncodedSettingSix + EmbeddedStringLoader.GetString(381637201) + id);
        SetRowSpan(bottomRightHandle, 3);
        SetColumnSpan(bottomRightHandle, 3);
        Children.Add(bottomRightHandle);

        knob.Width = knobSize;
        knob.Height = knobSize;
        // A margin of -30 on every side with Center/Top alignment keeps the 10 px knob centred
        // horizontally and places its top 30 px above the border.
        knob.Margin = new Thickness(-knobSize * 3);
        knob.SetStrokeThickness(strokeThickness);
        knob.SetFillColor(handleFillColor);
        knob.SetHoverFillColor(handleHoverColor);
        knob.HorizontalAlignment = HorizontalAlignment.Center;
        knob.VerticalAlignment = VerticalAlignment.Top;
        knob.SetElementName(PrefixChecks.EncodedSettingTen + EmbeddedStringLoader.GetString(381637201) + id);

        SetRowSpan(knob, 3);
        SetColumnSpan(knob, 3);
        Children.Add(knob);

        topLabel.HorizontalAlignment = HorizontalAlignment.Center;
        topLabel.VerticalAlignment = VerticalAlignment.Top;
        topLabel.TextTrimming = TextTrimming.CharacterEllipsis;
        // Centred above the border; UpdateLabelOffsets gives it a negative top margin, so the
        // label sits outside the frame.
        ApplyFont(topLabel);
        SetRowSpan(topLabel, 3);
        SetColumnSpan(topLabel, 3);
        Children.Add(topLabel);

        sideLabel.HorizontalAlignment = HorizontalAlignment.Left;
        sideLabel.VerticalAlignment = VerticalAlignment.Center;
        sideLabel.TextTrimming = TextTrimming.CharacterEllipsis;
        ApplyFont(sideLabel);

        // Rotate first, then translate: because the translation comes second, sideLabelOffset.X
        // moves the already rotated label in the control's own axes.
        TransformGroup myTransformGroup = new TransformGroup();
        myTransformGroup.Children.Add(new RotateTransform(270));
        myTransformGroup.Children.Add(sideLabelOffset);

        sideLabel.RenderTransform = myTransformGroup;
        sideLabel.RenderTransformOrigin = new Point(0.5, 0.5);

        SetRowSpan(sideLabel, 3);
        SetColumnSpan(sideLabel, 3);
        Children.Add(sideLabel);

        // Added last and without spans, so it sits in the first cell and is drawn above every
        // other child; a Canvas does not clip its children by default, so ticks and labels can
        // draw outside that cell.
        Children.Add(scaleCanvas);
    }

    void ApplyFont(System.Windows.Controls.TextBlock tb)
    {
        tb.FontFamily = fontFamily;
        tb.FontSize = fontSize;
        tb.Foreground = foreground;
    }

    /// <summary>
    /// The brush is frozen when possible and reused by every text block that ApplyFont later
    /// touches.
    /// </summary>
    internal void SetFont(FontFamily family, double size, Color color)
    {
        var brush = new SolidColorBrush(color);
        if (brush.CanFreeze)
            brush.Freeze();

        fontFamily = family;
        fontSize = size;
        foreground = brush;

        ApplyFont(topLabel);
        ApplyFont(sideLabel);

        // Updates only the scale labels that exist now; labels that a later DrawScale creates
        // receive the stored values through ApplyFont.
        foreach (var child in scaleCanvas.Children)
        {
            System.Windows.Controls.TextBlock textBlock = child as System.Windows.Controls.TextBlock;
            if (textBlock != null)
                ApplyFont(textBlock);
        }
    }

    void UpdateLabelOffsets()
    {
        // Example: a 15 px high top label gets a top margin of -18.5, which puts its bottom 3.5 px
        // above the border.
        topLabel.Margin = new Thickness(0, -(topLabel.ActualHeight + 3.5), 0, 0);
        // After the 270° turn about its centre, a label of width W and height H spans from W/2-H/2
        // to W/2+H/2 horizontally; shifting by -(W/2+H/2+3.5) puts its right side 3.5 px left of
        // the border. Example: W=60, H=15 gives X=-41.
        sideLabelOffset.X = -(sideLabel.ActualWidth / 2 + sideLabel.ActualHeight / 2 + 3.5);
    }

    /// <summary>
    /// Sizes are in zoomed pixels; each label shows size/zoom converted to the given unit, so 200
    /// px at zoom 2 is converted as 100 px. An axis with one entry or fewer gets no ticks and no
    /// labels.
    /// </summary>
    public void DrawScale(double[] columnWidths, double[] rowHeights, double value, UnitType unit, int decimals, double zoom)
    {
        double displayValue = default;
        scaleCanvas.Width = Width;
        scaleCanvas.Height = Height;

        // Drops all earlier ticks and labels, so each call redraws the scale completely; any
        // reference a caller still holds to an old tick no longer points into this control.
        scaleCanvas.Children.Clear();

        // With decimals of 0 or less the base format is used alone; otherwise a further part built
        // from decimals is appended.
        string format = EmbeddedStringLoader.GetString(381638608) + (decimals > 0 ? EmbeddedStringLoader.GetString(381638870) + EmbeddedStringLoader.GetString(381638608).PadRight(decimals, '0') : string.Empty);

        double offset = 0;
        if (rowHeights.Length > 1)
        {
            // Centres the horizontal-row ticks within the first column, or within the whole width
            // when there is only one column. Example: first column 100, handle 8 gives 46.
            double tickLeft = ((columnWidths.Length > 1 ? columnWidths[0] : ActualWidth) - handleSize) / 2;
            for (int row = 0; row < rowHeights.Length; row++)
            {
                // offset is the running bottom edge of the current row. Example: rows [20,30,10]
                // put ticks at 20 and 50 and none after the last row, and make three labels.
                offset += rowHeights[row];
                if (row < rowHeights.Length - 1)
                {
                    var tick = new ShapeCanvas();
                    tick.RenderTransformOrigin = new Point(0.5, 0.5);
                    // A 45° turn about its centre makes the square tick a diamond; the -4 top
                    // margin centres it on the boundary line.
                    tick.RenderTransform = new RotateTransform(45);
                    tick.Width = handleSize;
                    tick.Height = handleSize;
                    tick.Margin = new Thickness(tickLeft, offset - handleSize / 2, 0, 0);
                    tick.SetStrokeThickness(strokeThickness);
                    tick.SetFillColor(handleFillColor);
                    tick.SetHoverFillColor(handleHoverColor);
                    tick.SetElementName(PrefixChecks.EncodedSettingThirteen + string.Format(EmbeddedStringLoader.GetString(381638862), row) + id);
                    // The row index goes into the user data and into the name, so that a MouseUp
                    // handler can tell which boundary was clicked.
                    tick.SetUserData(row);
                    RenderOptions.SetEdgeMode(tick, EdgeMode.Unspecified);
                    tick.PreviewMouseUp += OnTickPreviewMouseUp;

                    scaleCanvas.Children.Add(tick);
                }

                System.Windows.Controls.TextBlock rowLabel = new System.Windows.Controls.TextBlock();
                ApplyFont(rowLabel);
                rowLabel.Text = ElementBrushes.Decorate((displayValue = UnitUtils.PixelsToUnit(rowHeights[row] / zoom, unit)).ToString(format));
                rowLabel.TextAlignment = TextAlignment.Center;
                rowLabel.TextTrimming = TextTrimming.CharacterEllipsis;
                // The label is as wide as its row. Rotated 270° about its top-left corner and
                // placed at the row's bottom edge, its text runs upward over exactly that row,
                // starting 10 px right of the control.
                rowLabel.Width = rowHeights[row];
                rowLabel.RenderTransform = new RotateTransform(270);
                Canvas.SetTop(rowLabel, offset);
                Canvas.SetLeft(rowLabel, ActualWidth + 10);
                scaleCanvas.Children.Add(rowLabel);
            }
        }

        offset = 0;
        if (columnWidths.Length > 1)
        {
            // Mirror of tickLeft: column ticks are centred vertically within the first row, or
            // within the full height when there is one row.
            double tickTop = ((rowHeights.Length > 1 ? rowHeights[0] : ActualHeight) - handleSize) / 2;
            for (int column = 0; column < columnWidths.Length; column++)
            {
                offset += columnWidths[column];
                if (column < columnWidths.Length - 1)
                {
                    var tick = new ShapeCanvas();
                    tick.RenderTransformOrigin = new Point(0.5, 0.5);
                    tick.RenderTransform = new RotateTransform(45);
                    tick.Width = handleSize;
                    tick.Height = handleSize;
                    tick.Margin = new Thickness(offset - handleSize / 2, tickTop, 0, 0);
                    tick.SetStrokeThickness(strokeThickness);
                    tick.SetFillColor(handleFillColor);
                    tick.SetHoverFillColor(handleHoverColor);
                    tick.SetElementName(PrefixChecks.EncodedSettingFourteen + string.Format(EmbeddedStringLoader.GetString(381638862), column) + id);
                    tick.SetUserData(column);
                    RenderOptions.SetEdgeMode(tick, EdgeMode.Unspecified);
                    tick.PreviewMouseUp += OnTickPreviewMouseUp;

                    scaleCanvas.Children.Add(tick);
                }

                System.Windows.Controls.TextBlock columnLabel = new System.Windows.Controls.TextBlock();
                ApplyFont(columnLabel);
                columnLabel.Text = ElementBrushes.Decorate((displayValue = UnitUtils.PixelsToUnit(columnWidths[column] / zoom, unit)).ToString(format));
                columnLabel.TextAlignment = TextAlignment.Center;
                columnLabel.TextTrimming = TextTrimming.CharacterEllipsis;
                columnLabel.Width = columnWidths[column];

                // offset minus the width is the column's left edge, so each label sits under its
                // own column, 10 px below the control.
                Canvas.SetLeft(columnLabel, (offset - columnWidths[column]));
                Canvas.SetTop(columnLabel, ActualHeight + 10);

                scaleCanvas.Children.Add(columnLabel);
            }
        }

        // New ticks are created without a tag, so they receive the current angle here to match the
        // handles.
        RotateTicks(GetAngle());
    }

    void OnTickPreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        // The tick's event is copied as a MouseUp routed event raised on this control with the
        // tick as source; handlers above see it once it bubbles, and the original PreviewMouseUp
        // is not marked handled.
        MouseButtonEventArgs args = new MouseButtonEventArgs(e.MouseDevice,
                                              e.Timestamp, e.ChangedButton, e.StylusDevice);
        args.RoutedEvent = UIElement.MouseUpEvent;
        args.Source = sender;
        // Raise the event, which will bubble up through the element tree. 
        RaiseEvent(args);
    }

    public double GetAngle() { return rotateTransform.Angle; }

    /// <summary>
    /// Each handle gets the same inverse instance, so it cancels the control's rotation and stays
    /// upright on screen while its position turns with the frame. The knob is not counter-rotated
    /// and turns with the control.
    /// </summary>
    public void SetAngle(double angle)
    {
        rotateTransform.Angle = angle;
        // The inverse of a RotateTransform is taken as a MatrixTransform here; the cast fails if
        // it is anything else.
        MatrixTransform mrInv = (MatrixTransform)rotateTransform.Inverse;
        bottomCenterHandle.RenderTransform = mrInv;
        bottomLeftHandle.RenderTransform = mrInv;
        bottomRightHandle.RenderTransform = mrInv;
        topCenterHandle.RenderTransform = mrInv;
        rightCenterHandle.RenderTransform = mrInv;
        leftCenterHandle.RenderTransform = mrInv;
        topLeftHandle.RenderTransform = mrInv;
        topRightHandle.RenderTransform = mrInv;

        // The angle is stored in each handle's tag, alongside the tag that RotateTicks sets on
        // every tick.
        bottomCenterHandle.SetTag(angle);
        bottomLeftHandle.SetTag(angle);
        bottomRightHandle.SetTag(angle);
        topCenterHandle.SetTag(angle);
        rightCenterHandle.SetTag(angle);
        leftCenterHandle.SetTag(angle);
        topLeftHandle.SetTag(angle);
        topRightHandle.SetTag(angle);

        RotateTicks(angle);
    }

    /// <summary>
    /// Only ShapeCanvas children of scaleCanvas are tagged; the text labels are skipped.
    /// </summary>
    public void RotateTicks(double angle)
    {
        for (int i = 0; i < scaleCanvas.Children.Count; i++)
        {
            if (scaleCanvas.Children[i] is ShapeCanvas)
                ((ShapeCanvas)scaleCanvas.Children[i]).SetTag(angle);
        }
    }

    /// <summary>
    /// Keys are the PrefixChecks values used in the handle names, without the id suffix; an unknown
    /// key changes nothing. Hidden handles are collapsed.
    /// </summary>
    public void SetHandleVisible(string handle, bool visible)
    {
        if (handle == PrefixChecks.EncodedSettingTen)
            knob.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        else
            if (handle == PrefixChecks.EncodedSettingSeven)
                bottomCenterHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else if (handle == PrefixChecks.EncodedSettingEight)
                bottomLeftHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else if (handle == PrefixChecks.EncodedSettingSix)
                bottomRightHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else if (handle == PrefixChecks.EncodedSettingNine)
                leftCenterHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else if (handle == PrefixChecks.EncodedSettingFive)
                rightCenterHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else if (handle == PrefixChecks.EncodedSettingThree)
                topCenterHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else if (handle == PrefixChecks.EncodedSettingTwo)
                topLeftHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else if (handle == PrefixChecks.EncodedSettingFour)
                topRightHandle.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public void SetColors(Color fillColor, Color hoverFillColor, Color strokeColor, Color borderColor)
    {
        // Walks only the Grid's direct children, so the handles and the knob are recoloured; ticks
        // inside scaleCanvas are not direct children. The border stroke is set separately.
        foreach (UIElement child in Children)
        {
            if (child is ShapeCanvas)
            {
                ((ShapeCanvas)child).SetFillColor(fillColor);
                ((ShapeCanvas)child).SetHoverFillColor(hoverFillColor);
                ((ShapeCanvas)child).SetStrokeColor(strokeColor);
            }
            else if (child is StrokeFillEllipse)
            {
                ((StrokeFillEllipse)child).SetFillColor(fillColor);
                ((StrokeFillEllipse)child).SetHoverFillColor(hoverFillColor);
                ((StrokeFillEllipse)child).SetStrokeColor(strokeColor);
            }

        }
        // A new unfrozen brush is created each time, unlike the frozen font brush.
        border.Stroke = new SolidColorBrush(borderColor);
    }

    public bool IsKnobEnabled() { return knobEnabled; }

    public void SetKnobEnabled(bool enabled)
    {
        // Also sets the knob's visibility, so after this call it matches the flag until
        // SetHandleVisible changes it.
        knobEnabled = enabled;
        if (knobEnabled)
            knob.Visibility = Visibility.Visible;
        else
            knob.Visibility = Visibility.Collapsed;
    }

    public void SetLabels(string topText, string sideText)
    {
        // Both strings pass through ElementBrushes.Decorate before display; a new text changes
        // label size, which triggers UpdateLabelOffsets.
        topLabel.Text = ElementBrushes.Decorate(topText);
        sideLabel.Text = ElementBrushes.Decorate(sideText);
    }

    internal void SetUnitLabelsVisible(bool visible)
    {
        // Hidden rather than Collapsed keeps the labels' measured size, so their offsets stay
        // valid. Scale text blocks then copy the top label's visibility, but only those present at
        // this call.
        topLabel.Visibility = sideLabel.Visibility = (visible ? Visibility.Visible : Visibility.Hidden);

        for (var i = 0; i < scaleCanvas.Children.Count; i++)
        {
            if (scaleCanvas.Children[i] is System.Windows.Controls.TextBlock)
                scaleCanvas.Children[i].Visibility = topLabel.Visibility;
        }
    }


    /// <summary>
    /// Returns the first ShapeCanvas in scaleCanvas whose Name equals the argument, or null when
    /// there is none, including before the first DrawScale or after one that drew no ticks.
    /// </summary>
    internal ShapeCanvas FindTick(string name)
    {
        for (var i = 0; i < scaleCanvas.Children.Count; i++)
        {
            UIElement child = scaleCanvas.Children[i];
            if (child is ShapeCanvas)
            {
                if (((FrameworkElement)child).Name == name)
                    return child as ShapeCanvas;
            }
        }
        return null;
    }

    /// <summary>
    /// Both size handlers recompute the two offsets, because each offset depends only on its own
    /// label's current size.
    /// </summary>
    void OnTopLabelSizeChanged(object sender, SizeChangedEventArgs e)
    {
        UpdateLabelOffsets();
    }

    void OnSideLabelSizeChanged(object sender, SizeChangedEventArgs e)
    {
        UpdateLabelOffsets();
    }
}
