/*
 * Provides the abstract base for a label item's on-canvas view in a WPF template editor: a Canvas
 * that wraps a Body element, a dashed red selection Outline, rotate-then-translate render
 * transforms and a set of status marker icons. Geometry setters change the transforms or the Body
 * size and raise PropertyChanged with a property name. The name "LabelTemplateEditor", raised by
 * SetScaleFactor, also resizes the outline and re-places the markers for the new scale. Derived
 * classes supply the Body, the element kind, copying and conversion to an Item, and SetItem links
 * the SDK Item whose flags drive the markers and tooltip; CreateElementFor picks the concrete
 * subclass for an Item.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Neodynamic.SDK.Printing;
using SWC = System.Windows.Controls;

internal abstract class LabelElement : SWC.Canvas, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Visual that carries the item's content; derived classes assign it, and the width/height
    /// accessors below read it without a null check, so it must be set before they are used.
    /// </summary>
    protected FrameworkElement Body;
    /// <summary>
    /// Selection frame; the constructor always creates it as a Rectangle, so later null and type
    /// checks pass unless a derived class replaces it.
    /// </summary>
    protected Shape Outline;

    /// <summary>
    /// Holds Rotation then Translation in that order, so the element is rotated about its centre
    /// first and then moved.
    /// </summary>
    protected TransformGroup Transforms = new TransformGroup();
    protected RotateTransform Rotation = new RotateTransform();
    protected TranslateTransform Translation = new TranslateTransform();
    /// <summary>
    /// Shared tooltip content; its brushes are also copied onto the visible-marker tooltip by
    /// RefreshTipColors.
    /// </summary>
    protected BrushToolTip TipContent = new BrushToolTip(0d);
    /// <summary>
    /// Nine status icons; UpdateMarkers decides which are shown and where, and HideMarkers,
    /// LayoutMarkers and ApplyMarkerTransform always treat all nine together.
    /// </summary>
    protected LockedIconCanvas LockedMarker = new LockedIconCanvas();
    protected NonEditableNote EditableMarker = new NonEditableNote();
    protected DataBoundIconCanvas DataFieldMarker = new DataBoundIconCanvas();
    protected ExpressionIcon ExpressionMarker = new ExpressionIcon();
    protected NotVisibleIcon VisibleMarker = new NotVisibleIcon();
    protected CommentNote CommentsMarker = new CommentNote();
    protected ReadOnlyIconProvider ReadOnlyMarker = new ReadOnlyIconProvider();
    protected ThermalLabelDefaults ResidentMarker = new ThermalLabelDefaults();
    protected PrintErrorIcon ResidentErrorMarker = new PrintErrorIcon();

    internal abstract ElementKind GetElementKind();
    internal abstract LabelElement CreateCopy();
    /// <summary>
    /// Converts this element into an SDK Item expressed in the given unit at the given dpi.
    /// </summary>
    protected internal abstract Item ToItemUnits(UnitType unit, int dpi);

    public LabelElement()
    {
        this.Transforms.Children.Add(this.Rotation);
        this.Transforms.Children.Add(this.Translation);
        // The relative origin (0.5, 0.5) makes the whole transform group pivot on the element's
        // centre.
        this.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
        this.RenderTransform = this.Transforms;
        // A zero initial delay shows the tooltip at once, and a 900000 ms duration keeps it open
        // for fifteen minutes.
        ToolTipService.SetInitialShowDelay(this, 0);
        ToolTipService.SetShowDuration(this, 900000);
        this.ToolTip = this.TipContent;
        this.HideMarkers();

        // The outline starts hidden, red, 2 units thick with a 3-unit dash and gap, and with
        // aliased edges so its axis-aligned lines stay crisp.
        this.Outline = new Rectangle();
        this.SizeChanged += LabelElement_SizeChanged;
        this.Outline.Stroke = Brushes.Red;
        this.Outline.StrokeThickness = 2d;
        DoubleCollection dashes = new DoubleCollection();
        dashes.Add(3d);
        this.Outline.StrokeDashArray = dashes;
        this.Outline.Visibility = Visibility.Hidden;
        RenderOptions.SetEdgeMode(this.Outline, EdgeMode.Aliased);
    }

    /// <summary>
    /// Notifies listeners with the given sender and name; the "LabelTemplateEditor" name also
    /// resizes the outline and rebuilds the markers.
    /// </summary>
    protected virtual void RaisePropertyChanged(LabelElement sender, string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));

        if (propertyName == "LabelTemplateEditor")
        {
            if (this.Outline != null && this.Outline is Rectangle)
            {
                // The outline is sized at Width × scale and then scaled by 1/scale, so it still
                // covers the element while its 2-unit stroke shrinks to 2/scale; for example, with
                // scale 2 and Width 100 the rectangle is 200 wide, drawn at 100, with a stroke of
                // 1.
                var t = new TransformGroup();
                t.Children.Add(new ScaleTransform(1d / GetScaleFactor(), 1d / GetScaleFactor()));
                this.Outline.Width = this.Width * GetScaleFactor();
                this.Outline.Height = this.Height * GetScaleFactor();
                this.Outline.RenderTransform = t;
            }
            this.UpdateMarkers();
        }
    }

    /// <summary>
    /// Keeps the outline in step with layout size changes, using the same Width × scale rule as
    /// RaisePropertyChanged.
    /// </summary>
    void LabelElement_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (this.Outline is Rectangle)
        {
            this.Outline.Width = e.NewSize.Width * this.GetScaleFactor();
            this.Outline.Height = e.NewSize.Height * this.GetScaleFactor();
        }
    }

    internal virtual string GetBodyName()
    {
        if (this.Body != null)
            return this.Body.Name;
        else
            return string.Empty;
    }

    /// <summary>
    /// The outline is given the same name as the body, and only when a body exists.
    /// </summary>
    internal virtual void SetBodyName(string value)
    {
        if (this.Body != null)
        {
            this.Body.Name = value;
            this.Outline.Name = value;
        }
    }

    internal virtual double GetTranslationX()
    {
        return this.Translation.X;
    }

    /// <summary>
    /// Each position setter raises its event only on a real change, so setting the same value twice
    /// notifies once.
    /// </summary>
    internal virtual void SetTranslationX(double value)
    {
        if (this.Translation.X != value)
        {
            this.Translation.X = value;
            this.RaisePropertyChanged(this, "PositionX");
        }
    }

    internal virtual double GetTranslationY()
    {
        return this.Translation.Y;
    }

    internal virtual void SetTranslationY(double value)
    {
        if (this.Translation.Y != value)
        {
            this.Translation.Y = value;
            this.RaisePropertyChanged(this, "PositionY");
        }
    }

    internal virtual double GetBodyWidth()
    {
        return this.Body.Width;
    }

    /// <summary>
    /// Values below 1 are clamped to 1 (0.4 becomes 1), and the Canvas's own Width is kept equal to
    /// the body width; the change test compares the raw value, so repeatedly passing a value below
    /// 1 writes and notifies again.
    /// </summary>
    internal virtual void SetBodyWidth(double value)
    {
        if (this.Body.Width != value)
        {
            this.Body.Width = value >= 1 ? value : 1;
            base.Width = this.Body.Width;
            this.RaisePropertyChanged(this, "Width");
        }
    }

    internal virtual double GetBodyHeight()
    {
        return this.Body.Height;
    }

    internal virtual void SetBodyHeight(double value)
    {
        if (this.Body.Height != value)
        {
            this.Body.Height = value >= 1 ? value : 1;
            base.Height = this.Body.Height;
            this.RaisePropertyChanged(this, "Height");
        }
    }

    internal virtual double GetRotationAngle()
    {
        return this.Rotation.Angle;
    }

    /// <summary>
    /// After rotating, the outline's edge mode is chosen from the angle truncated to an int:
    /// multiples of 90 (0, 90, -180) keep aliased crisp edges, and other angles such as 45 switch
    /// to the default so diagonal edges are smoothed.
    /// </summary>
    internal virtual void SetRotationAngle(double value)
    {
        if (this.Rotation.Angle != value)
        {
            this.Rotation.Angle = value;
            this.RaisePropertyChanged(this, "Rotation");

            if ((int)value % 90 == 0)
                RenderOptions.SetEdgeMode(this.Outline, EdgeMode.Aliased);
            else
                RenderOptions.SetEdgeMode(this.Outline, System.Windows.Media.EdgeMode.Unspecified);
        }
    }

    internal virtual int GetStackOrder()
    {
        return SWC.Canvas.GetZIndex(this);
    }

    /// <summary>
    /// Writes the Canvas Z-index without a change check and refreshes the tooltip, because the
    /// tooltip text ends with the current Z-order.
    /// </summary>
    internal virtual void SetStackOrder(int value)
    {
        SWC.Canvas.SetZIndex(this, value);
        this.RefreshTooltip();
    }

    /// <summary>
    /// Unit of measure for this element, defaulting to points; a change raises
    /// "LabelUnitOfMeasure".
    /// </summary>
    private UnitType unit = UnitType.Point;
    internal UnitType GetUnit()
    {
        return this.unit;
    }

    internal void SetUnit(UnitType value)
    {
        if (this.unit != value)
        {
            this.unit = value;
            this.RaisePropertyChanged(this, "LabelUnitOfMeasure");
        }
    }

    /// <summary>
    /// Stored for callers; nothing in this class reads it.
    /// </summary>
    private int decimalPlaces = 5;
    internal int GetDecimalPlaces()
    {
        return this.decimalPlaces;
    }

    internal void SetDecimalPlaces(int value)
    {
        this.decimalPlaces = value;
    }

    /// <summary>
    /// Scale factor used to counter-scale the outline and markers; changing it raises
    /// "LabelTemplateEditor", which triggers that resizing.
    /// </summary>
    private double scaleFactor = 1;
    internal double GetScaleFactor()
    {
        return this.scaleFactor;
    }

    internal void SetScaleFactor(double value)
    {
        if (this.scaleFactor != value)
        {
            this.scaleFactor = value;
            this.RaisePropertyChanged(this, "LabelTemplateEditor");
        }
    }

    private int orderIndex;
    internal int GetOrderIndex()
    {
        return this.orderIndex;
    }

    internal void SetOrderIndex(int value)
    {
        this.orderIndex = value;
    }

    /// <summary>
    /// Plain origin coordinates that setters store without raising any event.
    /// </summary>
    private double originX;
    internal double GetOriginX()
    {
        return this.originX;
    }

    internal void SetOriginX(double value)
    {
        this.originX = value;
    }

    private double originY;
    internal double GetOriginY()
    {
        return this.originY;
    }

    internal void SetOriginY(double value)
    {
        this.originY = value;
    }

    /// <summary>
    /// Each colour setter wraps the colour in a frozen, immutable SolidColorBrush, applies it to
    /// the shared tooltip, and then copies the tooltip brushes onto the visible-marker tooltip.
    /// </summary>
    internal void SetBackgroundColor(System.Windows.Media.Color background)
    {
        Brush b = new SolidColorBrush(background);
        b.Freeze();
        this.TipContent.SetBackground(b);
        this.RefreshTipColors();
    }
    internal void SetBorderColor(System.Windows.Media.Color borderColor)
    {
        Brush b = new SolidColorBrush(borderColor);
        b.Freeze();
        this.TipContent.SetBorderBrush(b);
        this.RefreshTipColors();
    }
    internal void SetForegroundColor(System.Windows.Media.Color foreground)
    {
        Brush b = new SolidColorBrush(foreground);
        b.Freeze();
        this.TipContent.SetForeground(b);
        this.RefreshTipColors();
    }
    internal void SetAccentColor(System.Windows.Media.Color accent)
    {
        Brush b = new SolidColorBrush(accent);
        b.Freeze();
        this.TipContent.ApplyHighlightBrush(b);
        this.RefreshTipColors();
    }

    /// <summary>
    /// Only the visible-marker tooltip is restyled here; the other markers' tooltips keep their own
    /// brushes.
    /// </summary>
    internal void RefreshTipColors()
    {
        this.VisibleMarker.GetToolTip().SetAllBrushes(this.TipContent.Background, this.TipContent.BorderBrush, this.TipContent.Foreground);
    }

    internal Shape GetOutline()
    {
        return this.Outline;
    }

    #region -- Item Properties (in selection) handling
    protected void HideMarkers()
    {
        this.LockedMarker.Visibility = Visibility.Collapsed;
        this.EditableMarker.Visibility = Visibility.Collapsed;
        this.DataFieldMarker.Visibility = Visibility.Collapsed;
        this.ExpressionMarker.Visibility = Visibility.Collapsed;
        this.VisibleMarker.Visibility = Visibility.Collapsed;
        this.CommentsMarker.Visibility = Visibility.Collapsed;
        this.ReadOnlyMarker.Visibility = Visibility.Collapsed;
        this.ResidentMarker.Visibility = Visibility.Collapsed;
        this.ResidentErrorMarker.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Despite the name, this only applies the same icon opacity to all nine markers and does not
    /// move them.
    /// </summary>
    internal void LayoutMarkers(double opacity)
    {
        this.ResidentErrorMarker.SetIconOpacity(opacity);
        this.ResidentMarker.SetIconOpacity(opacity);
        this.ReadOnlyMarker.SetIconOpacity(opacity);
        this.CommentsMarker.SetIconOpacity(opacity);
        this.VisibleMarker.SetIconOpacity(opacity);
        this.ExpressionMarker.SetIconOpacity(opacity);
        this.DataFieldMarker.SetIconOpacity(opacity);
        this.EditableMarker.SetIconOpacity(opacity);
        this.LockedMarker.SetIconOpacity(opacity);
    }

    /// <summary>
    /// Scales every marker by 1/scale and shifts it by (1 − 1/scale) × anchor, where the anchor is
    /// the right edge at top 0, or a line's end point raised by 12; the same group instance is
    /// shared by all nine markers.
    /// </summary>
    protected void ApplyMarkerTransform()
    {
        TransformGroup tGroup = new TransformGroup();
        tGroup.Children.Add(new ScaleTransform(1d / GetScaleFactor(), 1d / GetScaleFactor()));

        const int offset = 12;
        // Line items are anchored at their end point through a cast to LineElement, so a
        // LineShapeItem is expected to live in a LineElement.
        double x = this.GetItem() is LineShapeItem ? ((LineElement)this).GetEndX() : this.Width;
        double y = this.GetItem() is LineShapeItem ? ((LineElement)this).GetEndY() - offset : 0d;
        tGroup.Children.Add(new TranslateTransform((1d - 1d / GetScaleFactor()) * x, (1d - 1d / GetScaleFactor()) * y));

        this.LockedMarker.RenderTransform = tGroup;
        this.EditableMarker.RenderTransform = tGroup;
        this.DataFieldMarker.RenderTransform = tGroup;
        this.ExpressionMarker.RenderTransform = tGroup;
        this.VisibleMarker.RenderTransform = tGroup;
        this.CommentsMarker.RenderTransform = tGroup;
        this.ReadOnlyMarker.RenderTransform = tGroup;
        this.ResidentMarker.RenderTransform = tGroup;
        this.ResidentErrorMarker.RenderTransform = tGroup;
    }

    /// <summary>
    /// Hides everything, then shows one marker per applicable item flag, each taking the next
    /// 12-unit slot leftward from the anchor; with no item, all stay hidden.
    /// </summary>
    protected void UpdateMarkers()
    {
        double marginOffset, y;

        HideMarkers();

        if (this.GetItem() != null)
        {
            ApplyMarkerTransform();

            const int offset = 12;

            // Slot counter starting at 1; each shown marker uses Left = (anchor − 12 × n) / scale.
            // With Width 100 and scale 2, the first slot is Left 44, and the ApplyMarkerTransform
            // shift of 50 places it at 94, which equals 100 − 12/2.
            int totalPopupsVisible = 1;
            marginOffset = this.GetItem() is LineShapeItem ? ((LineElement)this).GetEndX() : this.Width;
            y = this.GetItem() is LineShapeItem ? ((LineElement)this).GetEndY() - offset : 0d;

            // The slots are filled in a fixed order: read-only, invisible, comments, non-editable,
            // locked, data field, and expression.
            if (this.GetItem().ReadOnly)
            {
                // item read-only property
                ReadOnlyMarker.GetToolTip().Content = Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("winformReadOnlyItem");

                this.ReadOnlyMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset * totalPopupsVisible) / GetScaleFactor());
                this.ReadOnlyMarker.SetValue(SWC.Canvas.TopProperty, y / GetScaleFactor());
                this.ReadOnlyMarker.Visibility = Visibility.Visible;
                totalPopupsVisible += 1;
            }
            else
                this.ReadOnlyMarker.Visibility = Visibility.Collapsed;

            if (!this.GetItem().Visible)
            {
                // item visible property 
                VisibleMarker.GetToolTip().Content = Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("winformInvisibleItem");

                this.VisibleMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset * totalPopupsVisible) / GetScaleFactor());
                this.VisibleMarker.SetValue(SWC.Canvas.TopProperty, y / GetScaleFactor());
                this.VisibleMarker.Visibility = Visibility.Visible;
                totalPopupsVisible += 1;
            }
            else
                this.VisibleMarker.Visibility = Visibility.Collapsed;

            // Whitespace-only Comments, DataField or Expression values count as empty and show no
            // marker; otherwise the tooltip shows the raw text.
            if (!string.IsNullOrWhiteSpace(this.GetItem().Comments))
            {
                // item Comments
                CommentsMarker.GetToolTip().Content = this.GetItem().Comments;

                this.CommentsMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset * totalPopupsVisible) / GetScaleFactor());
                this.CommentsMarker.SetValue(SWC.Canvas.TopProperty, y / GetScaleFactor());
                this.CommentsMarker.Visibility = Visibility.Visible;
                totalPopupsVisible += 1;
            }
            else
                this.CommentsMarker.Visibility = Visibility.Collapsed;

            if (!this.GetItem().Editable)
            {
                // item editable property 
                EditableMarker.GetToolTip().Content = Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("winformUnEditableItem");

                this.EditableMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset * totalPopupsVisible) / GetScaleFactor());
                this.EditableMarker.SetValue(SWC.Canvas.TopProperty, y / GetScaleFactor());
                this.EditableMarker.Visibility = Visibility.Visible;
                totalPopupsVisible += 1;
            }
            else
                this.EditableMarker.Visibility = Visibility.Collapsed;

            if (this.GetItem().Locked)
            {
                // item locked property
                LockedMarker.GetToolTip().Content = Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("winformLockedItem");

                this.LockedMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset * totalPopupsVisible) / GetScaleFactor());
                this.LockedMarker.SetValue(SWC.Canvas.TopProperty, y / GetScaleFactor());
                this.LockedMarker.Visibility = Visibility.Visible;
                totalPopupsVisible += 1;
            }
            else
                this.LockedMarker.Visibility = Visibility.Collapsed;

            if (!string.IsNullOrWhiteSpace(this.GetItem().DataField))
            {
                // item data field
                DataFieldMarker.GetToolTip().Content = this.GetItem().DataField;

                this.DataFieldMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset * totalPopupsVisible) / GetScaleFactor());
                this.DataFieldMarker.SetValue(SWC.Canvas.TopProperty, y / GetScaleFactor());
                this.DataFieldMarker.Visibility = Visibility.Visible;
                totalPopupsVisible += 1;
            }
            else
                this.DataFieldMarker.Visibility = Visibility.Collapsed;

            if (!string.IsNullOrWhiteSpace(this.GetItem().Expression))
            {
                // item text expression 
                ExpressionMarker.GetToolTip().Content = this.GetItem().Expression;

                this.ExpressionMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset * totalPopupsVisible) / GetScaleFactor());
                this.ExpressionMarker.SetValue(SWC.Canvas.TopProperty, y / GetScaleFactor());
                this.ExpressionMarker.Visibility = Visibility.Visible;
                totalPopupsVisible += 1;
            }
            else
                this.ExpressionMarker.Visibility = Visibility.Collapsed;

            // Resident-element markers are used only for barcodes marked to print as resident, and
            // they sit in a fixed bottom-right slot rather than the top row.
            if (this.GetItem() is BarcodeItem && ((BarcodeItem)this.GetItem()).PrintAsResidentElement)
            {
                string reason = null;
                // The support check decides between the normal resident marker and the error
                // marker, and the error marker's tooltip shows the reason the check returned.
                if (((BarcodeItem)this.GetItem()).PrintAsResidentElementIsSupported(out reason))
                {
                    ResidentMarker.GetToolTip().Content =
                        $"{((char)29).ToString()}A{Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("winformRFUI")}";

                    this.ResidentMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset) / GetScaleFactor());
                    // The Top value works out to Height − 12/scale; for example, Height 50 and
                    // scale 2 give (100 − 12) / 2 = 44.
                    this.ResidentMarker.SetValue(SWC.Canvas.TopProperty, (this.Height * GetScaleFactor() - offset) / GetScaleFactor());

                    this.ResidentMarker.Visibility = Visibility.Visible;
                }
                else
                {
                    ResidentErrorMarker.GetToolTip().Content = reason;

                    this.ResidentErrorMarker.SetValue(SWC.Canvas.LeftProperty, (marginOffset - offset) / GetScaleFactor());
                    this.ResidentErrorMarker.SetValue(SWC.Canvas.TopProperty, (this.Height * GetScaleFactor() - offset) / GetScaleFactor());

                    this.ResidentErrorMarker.Visibility = Visibility.Visible;
                }
                totalPopupsVisible++;
            }
            else
            {
                this.ResidentMarker.Visibility = Visibility.Collapsed;
                this.ResidentErrorMarker.Visibility = Visibility.Collapsed;
            }
        }
    }

    #endregion

    /// <summary>
    /// Copies geometry, Z-order, visibility, unit and order index through the public setters, so
    /// the target raises its own change events; the item, scale factor, name, origin, duplex side
    /// and active flag are not copied, and the target must already have a Body.
    /// </summary>
    protected internal virtual void CopyStateTo(LabelElement target)
    {
        target.SetTranslationX(this.GetTranslationX());
        target.SetTranslationY(this.GetTranslationY());
        target.SetBodyWidth(this.GetBodyWidth());
        target.SetBodyHeight(this.GetBodyHeight());
        target.SetRotationAngle(this.GetRotationAngle());
        target.SetStackOrder(this.GetStackOrder());
        target.Visibility = this.Visibility;
        target.SetUnit(this.GetUnit());
        target.SetOrderIndex(this.GetOrderIndex());
    }

    /// <summary>
    /// Produces "id" followed by the 32 hex digits of a new GUID with hyphens removed, 34
    /// characters in all; the prefix means the result always begins with a letter.
    /// </summary>
    protected internal string CreateUniqueId()
    {
        return "id" + Guid.NewGuid().ToString().Replace("-", string.Empty);
    }

    /// <summary>
    /// Maps any angle into the range 0 to below 360: 725 gives 5, and -30 gives -30 % 360 = -30,
    /// then plus 360 gives 330.
    /// </summary>
    protected internal double NormalizeAngle(double angle)
    {
        double result = angle % 360d;
        if (result < 0d)
            result += 360d;
        return result;
    }

    #region -- Item get/set handling
    private Item item = null;

    /// <summary>
    /// Linked SDK item, or null until SetItem is called; the markers, tooltip and hit-testing all
    /// read it.
    /// </summary>
    protected internal virtual Item GetItem()
    {
        return this.item;
    }

    protected internal virtual void SetItem(Item value)
    {
        this.item = value;
    }
    #endregion

    #region -- DuplexSide handling
    /// <summary>
    /// A null value means no duplex side has been assigned.
    /// </summary>
    private Neodynamic.Windows.ThermalLabelEditor.DuplexSide? duplexSide = null;
    internal Neodynamic.Windows.ThermalLabelEditor.DuplexSide? GetDuplexSide()
    {
        return this.duplexSide;
    }

    internal void SetDuplexSide(Neodynamic.Windows.ThermalLabelEditor.DuplexSide? value)
    {
        this.duplexSide = value;
    }
    #endregion

    /// <summary>
    /// Derived elements that can hold child elements override this to return true.
    /// </summary>
    internal virtual bool CanContainChildren()
    {
        return false;
    }

    private bool active = false;
    internal bool IsActive()
    {
        return this.active;
    }

    internal void SetActive(bool value)
    {
        this.active = value;
    }

    #region -- itemToolTip handling
    /// <summary>
    /// The first matching type wins, so this order decides the name when a type also matches a
    /// later check; unmatched types fall back to their class name, unlocalized, with "Item" and
    /// "Shape" removed.
    /// </summary>
    internal static string GetItemTypeName(Item item)
    {
        string s;
        if (item is BarcodeItem)
            s = "winformBarcode";
        else if (item is TextItem)
            s = "winformText";
        else if (item is LiteralItem)
            s = "winformLiteral";
        else if (item is RepeaterItem)
            s = "winformRepeater";
        else if (item is TableShapeItem)
            s = "winformTableShape";
        else if (item is RFIDTagItem)
            s = "winformRFIDTag";
        else if (item is RectangleShapeItem)
            s = "winformRectangle";
        else if (item is CircleShapeItem)
            s = "winformCircle";
        else if (item is EllipseShapeItem)
            s = "winformEllipse";
        else if (item is LineShapeItem)
            s = "winformLine";
        else if (item is ImageItem)
            s = "winformImage";
        else
            return item.GetType().Name.Replace("Item", string.Empty).Replace("Shape", string.Empty);

        return Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString(s);
    }

    private string tooltipText = string.Empty;

    /// <summary>
    /// Builds the item part of the tooltip: an optional " : Name | ", then "Item" and the localized
    /// type name wrapped in char 29 separators, and for barcodes a new line with the symbology. For
    /// example, an image named Logo gives " : Logo | " followed by the separator-wrapped item label
    /// and type.
    /// </summary>
    protected internal virtual void UpdateTooltipText()
    {
        if (this.GetItem() != null)
        {
            string tooltip = GetItemTypeName(this.GetItem());

            string name = string.Empty;
            if (!string.IsNullOrEmpty(this.GetItem().Name))
                name = " : " + this.GetItem().Name;

            if (name.Length > 0)
                name += " | ";

            name += $"{((char)29).ToString()}Item{((char)29).ToString()}{tooltip}";

            if (this.GetItem() is BarcodeItem)
                name += $"{Environment.NewLine}{((char)29).ToString()}Symbology{((char)29).ToString()}{((BarcodeItem)this.GetItem()).Symbology.ToString()}";

            this.tooltipText = name;

            this.RefreshTooltip();
            // Non-editable items stop taking part in hit testing, so they cannot be clicked on the
            // canvas.
            this.IsHitTestVisible = this.GetItem().Editable;
        }
    }

    /// <summary>
    /// Appends " | " (only if item text exists) and the current Z-index, also wrapped in char 29
    /// separators, then assigns the result as tooltip content.
    /// </summary>
    internal void RefreshTooltip()
    {
        if (this.TipContent == null)
            return;

        string tooltip = this.tooltipText ?? string.Empty;
        if (tooltip.Length > 0)
            tooltip += " | ";

        tooltip += $"{((char)29).ToString()}ZOrder{((char)29).ToString()}{this.GetStackOrder()}";

        this.TipContent.Content = tooltip;
    }

    /// <summary>
    /// Derived elements can override this to refresh more than the tooltip.
    /// </summary>
    protected internal virtual void RefreshDetails()
    {
        this.UpdateTooltipText();
    }

    /// <summary>
    /// Returns a new, unlinked element for the first matching item type; ellipses and circles share
    /// one element class, and unmatched item types return null, so callers must check the result.
    /// </summary>
    public static LabelElement CreateElementFor(Item item)
    {
        if (item is BarcodeItem) return new BarcodeDesignElement();
        if (item is TextItem) return new TextItemEditor();
        if (item is LiteralItem) return new ShapeLabelElement();
        if (item is RepeaterItem) return new RepeaterCountFrame();
        if (item is TableShapeItem) return new TableShapeElement();
        if (item is RFIDTagItem) return new ImageShapeElement();
        if (item is RectangleShapeItem) return new RectangleShapeElement();
        if (item is EllipseShapeItem || item is CircleShapeItem) return new EllipseItemControl();
        if (item is LineShapeItem) return new LineElement();
        if (item is ImageItem) return new ImageItemView();

        return null;
    }

    #endregion
}
