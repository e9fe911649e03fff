/*
 * Puts a text item on the label editor's design surface as one element and lets the user edit its
 * text in place. A Border holds a Canvas with three children: a plain TextBox, a MaskedTextBox
 * used when the item has an input mask, and a SkiaRenderSurface that draws a clone of the item
 * while no editor is shown. UpdateTooltipText pushes the item's settings into both editors,
 * auto-sizes, re-renders and positions the element. ShowEditor and ToggleEditMode swap between the
 * surface and one editor, and TransferText moves text through renderSurface.Tag, which holds the
 * committed text. RaisePropertyChanged and ToItemUnits carry geometry back to item units. SetItem
 * must run first, because most members read textItem.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Windows.Markup;
using Neodynamic.SDK.Printing;


/// <summary>
/// This representation of Neodynamic.SDK.Printing.TextItem is used by the label editor
/// </summary>
internal sealed class TextItemEditor : LabelElement
{
    /// <summary>
    /// The element's Body. UpdateTextBoxLayout subtracts its padding and border thickness from its
    /// size to size both editors.
    /// </summary>
    private readonly System.Windows.Controls.Border border;
    private readonly System.Windows.Controls.Canvas canvas;
    private readonly System.Windows.Controls.TextBox textBox;
    /// <summary>
    /// Shows the rendered item when not editing. Its Tag holds the committed text, which
    /// TransferText(false) loads into the editors and ToItemUnits copies into the exported item.
    /// </summary>
    private readonly SkiaRenderSurface renderSurface;
    /// <summary>
    /// Cached by SetItem as the base item cast to TextItem; null when the item is some other kind.
    /// </summary>
    private Neodynamic.SDK.Printing.TextItem textItem;

    /// <summary>
    /// Set to true on every RaisePropertyChanged call and recomputed on each key-up by comparing
    /// renderSurface.Tag with textBox.Text. TransferText(true) writes text back into the item only
    /// while it is true.
    /// </summary>
    internal bool isTextModified = false;
    /// <summary>
    /// When false, ShowEditor does nothing. CreateCopy carries it over to the copy.
    /// </summary>
    internal bool isEditEnabled = true;

    /// <summary>
    /// Handler list changed by AddTextChanged/RemoveTextChanged and invoked by RaiseTextChanged.
    /// </summary>
    private Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler textChanged;
    /// <summary>
    /// Shown instead of textBox when the item's InputMaskPattern is not blank.
    /// </summary>
    private readonly MaskedTextBox maskedTextBox;


    public TextItemEditor()
        : base()
    {
        border = new System.Windows.Controls.Border();
        canvas = new System.Windows.Controls.Canvas();
        textBox = new System.Windows.Controls.TextBox();
        renderSurface = new SkiaRenderSurface();
        maskedTextBox = new MaskedTextBox();


        System.Windows.Media.Brush bg = System.Windows.Media.Brushes.OldLace;

        // The same chained assignments give both editors identical look and behaviour, so
        // switching between them changes nothing visible apart from masking.
        this.maskedTextBox.Background = this.textBox.Background = bg;
        this.maskedTextBox.BorderThickness = this.textBox.BorderThickness = new System.Windows.Thickness(0);
        
        this.maskedTextBox.AcceptsReturn = this.textBox.AcceptsReturn = true;
        this.maskedTextBox.TextWrapping = this.textBox.TextWrapping = TextWrapping.Wrap;

        this.maskedTextBox.ContextMenu = this.textBox.ContextMenu = null;
        
        // Both editors start collapsed, so the render surface is what shows until ShowEditor swaps
        // them.
        this.maskedTextBox.Visibility = this.textBox.Visibility = System.Windows.Visibility.Collapsed;
        
        this.canvas.Children.Add(this.textBox);
        this.canvas.Children.Add(this.maskedTextBox);
        // Canvas draws later children on top, so the render surface, added last, covers the
        // editors wherever they overlap.
        this.canvas.Children.Add(this.renderSurface);

        
        this.border.BorderBrush = System.Windows.Media.Brushes.Black;
        this.border.Child = this.canvas;

        
        // The border, every inner control and three of the markers share one generated name;
        // SetBodyName later renames the border and inner controls together.
        this.border.Name = this.CreateUniqueId();
        this.maskedTextBox.Name = this.textBox.Name = this.border.Name;
        this.canvas.Name = this.border.Name;
        this.renderSurface.Name = this.border.Name;

        this.DataFieldMarker.ApplyName(this.border.Name);
        this.ExpressionMarker.ApplyName(this.border.Name);
        this.VisibleMarker.ApplyName(this.border.Name);
        

        this.Body = this.border;
        base.Children.Add(this.border);

        

        this.SizeChanged += this.OnSizeChanged;

        // Key and text handlers are attached only to the plain textBox. MaxLength trimming, Tab
        // suppression, Escape handling and TextChanged notifications therefore do not run for the
        // masked editor.
        this.textBox.KeyUp += this.OnTextBoxKeyUp;
        this.textBox.KeyDown += this.OnTextBoxKeyDown;
        this.textBox.TextChanged += this.OnTextBoxTextChanged;
        this.textBox.PreviewKeyDown += this.OnTextBoxPreviewKeyDown;


        // The outline and markers are added after the border, so they draw above the body.
        base.Children.Add(this.Outline);
        base.Children.Add(this.DataFieldMarker);
        base.Children.Add(this.LockedMarker);
        base.Children.Add(this.EditableMarker);
        base.Children.Add(this.ExpressionMarker);
        base.Children.Add(this.VisibleMarker);
        base.Children.Add(this.CommentsMarker);
        base.Children.Add(this.ReadOnlyMarker);
    }


    /// <summary>
    /// Pass-through to the base, kept as an override alongside SetBodyName.
    /// </summary>
    internal override string GetBodyName()
    {
        return base.GetBodyName();
    }

    /// <summary>
    /// Renames the border and copies that name to textBox, maskedTextBox, canvas and renderSurface.
    /// </summary>
    internal override void SetBodyName(string value)
    {
        this.border.Name = value;

        this.maskedTextBox.Name = this.textBox.Name = this.border.Name;
        this.canvas.Name = this.border.Name;
        this.renderSurface.Name = this.border.Name;
    }


    /// <summary>
    /// Runs the base handling first, then marks the text as modified on every property change,
    /// whatever the name. It then reacts to three specific property names: a unit change, a scale
    /// change and two geometry changes.
    /// </summary>
    protected override void RaisePropertyChanged(LabelElement container, string propName)
    {
        base.RaisePropertyChanged(container, propName);

        this.isTextModified = true;
        
        // On a unit change, converts every corner radius, border thickness and padding value from
        // the item's current UnitType to GetUnit() at 96 dpi. UnitType is assigned last on
        // purpose: each conversion reads the old unit as its source, and setting it first would
        // convert from the new unit to itself.
        if (propName == EmbeddedStringLoader.GetString(381639043))
        {
            //if unitType has changed then convert all mesurements to the new unitType
            if (this.textItem != null)
            {
                this.textItem.CornerRadius.BottomLeft = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.CornerRadius.BottomLeft, this.GetUnit(), 96);
                this.textItem.CornerRadius.BottomRight = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.CornerRadius.BottomRight, this.GetUnit(), 96);
                this.textItem.CornerRadius.TopLeft = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.CornerRadius.TopLeft, this.GetUnit(), 96);
                this.textItem.CornerRadius.TopRight = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.CornerRadius.TopRight, this.GetUnit(), 96);

                this.textItem.BorderThickness.Bottom = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.BorderThickness.Bottom, this.GetUnit(), 96);
                this.textItem.BorderThickness.Left = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.BorderThickness.Left, this.GetUnit(), 96);
                this.textItem.BorderThickness.Right = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.BorderThickness.Right, this.GetUnit(), 96);
                this.textItem.BorderThickness.Top = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.BorderThickness.Top, this.GetUnit(), 96);

                this.textItem.TextPadding.Bottom = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.TextPadding.Bottom, this.GetUnit(), 96);
                this.textItem.TextPadding.Left = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.TextPadding.Left, this.GetUnit(), 96);
                this.textItem.TextPadding.Right = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.TextPadding.Right, this.GetUnit(), 96);
                this.textItem.TextPadding.Top = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.textItem.UnitType, this.textItem.TextPadding.Top, this.GetUnit(), 96);

                this.textItem.UnitType = this.GetUnit();
            }
        }
        // On this property the surface takes the current scale factor as its dpi and is redrawn.
        if (propName == EmbeddedStringLoader.GetString(381639035))
        {
            this.renderSurface.SetDpi(this.GetScaleFactor());
            renderSurface.InvalidateVisual();
        }


        // Geometry is written back only when the change comes from a TextItemEditor and an item is
        // set.
        if (container is TextItemEditor && this.textItem != null)
        {
            bool updateSize = false;

            if (propName == EmbeddedStringLoader.GetString(381639024) || propName == EmbeddedStringLoader.GetString(381639008))
            {
                updateSize = true;
            }

            if (updateSize)
            {
                // The angle is normalized and stored back on the element. The item keeps it
                // truncated to int, so 89.9 becomes 89.
                double angle = this.NormalizeAngle(GetRotationAngle());
                SetRotationAngle(angle);
                textItem.RotationAngle = (int)angle;

                // For any angle other than 0 or 360, the item position is the top-left corner of
                // the rotated bounds of the translated body rectangle. In every case the pixels
                // are converted to the item's unit and the origin offset is removed.
                if (textItem.RotationAngle != 0 && textItem.RotationAngle != 360)
                {
                    System.Windows.Rect r = RotationMath.GetRotatedBounds(new System.Windows.Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()),textItem.RotationAngle);
                    textItem.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(r.X, this.GetUnit()) - GetOriginX();
                    textItem.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(r.Y, this.GetUnit()) - GetOriginY();

                }
                else
                {
                    textItem.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetTranslationX(), this.GetUnit()) - GetOriginX();
                    textItem.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetTranslationY(), this.GetUnit()) - GetOriginY(); 
                }
                
                
                // Width and height come from the unrotated body size, so they stay the item's own
                // size whatever the rotation.
                textItem.Width = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetBodyWidth(), this.GetUnit());
                textItem.Height = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetBodyHeight(), this.GetUnit());
                
                this.RefreshDetails();
            }
        }

    }


    /// <summary>
    /// Trims the text once it reaches MaxLength (0 or less means no limit) and puts the caret at
    /// the end, then notifies listeners with the resulting text. For example, with MaxLength 5,
    /// pasting "abcdefg" leaves "abcde" with the caret at 5. At exactly 5 characters the Substring
    /// changes nothing, but the caret still moves to the end.
    /// </summary>
    private void OnTextBoxTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        if (this.textItem.MaxLength > 0)
        {
            if (this.textBox.Text.Length >= this.textItem.MaxLength)
            {
                this.textBox.Text = this.textBox.Text.Substring(0, this.textItem.MaxLength);
                this.textBox.CaretIndex = this.textBox.Text.Length;
            }
        }

        this.RaiseTextChanged(new Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs(this.textBox.Text));
    }


    private void OnTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Arrow keys, Delete and Backspace always pass, so the user can move and shrink text even
        // at the limit.
        if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Delete || e.Key == Key.Back)
            return;


        // Any other key, including Enter, is swallowed once the text is at MaxLength, so typing
        // stops there instead of relying on trimming afterwards.
        if (this.textItem.MaxLength > 0 && this.textBox.Text.Length >= this.textItem.MaxLength)
        {
            this.textBox.Text = this.textBox.Text.Substring(0, this.textItem.MaxLength);
            this.textBox.CaretIndex = this.textBox.Text.Length;
            e.Handled = true;
        }

    }


    private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
    {
        // Marking Tab handled stops it from going further through the key event route.
        if (e.Key == Key.Tab)
        {
            e.Handled = true;
        }
    }

    
    private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
    {
        // The modified flag becomes false again if the user's edits restore the committed text, so
        // TransferText(true) will not rewrite the item.
        this.isTextModified = (string) this.renderSurface.Tag != this.textBox.Text;
        
        // Escape leaves edit mode and commits the text through ToggleEditMode.
        if (e.Key == Key.Escape)
        {
            this.ToggleEditMode();
        }
            
    }

    public bool IsInEditingMode
    {
        get
        {
            // True while either editor is visible; UpdateTooltipText uses this to refresh the live
            // editor's text.
            return textBox.Visibility == Visibility.Visible || maskedTextBox.Visibility == Visibility.Visible;
        }
    }

    /// <summary>
    /// Enters edit mode only when editing is enabled and the item is not ReadOnly. It loads the
    /// committed text into both editors and hides the surface and three markers. It then shows the
    /// masked editor if an input mask pattern is set, or the plain one otherwise. Focus arrives
    /// after a 100 ms delay, and the caret is placed at the end of the text.
    /// </summary>
    internal void ShowEditor()
    {
        if (this.isEditEnabled && !this.GetItem().ReadOnly)
        {
            this.TransferText(false);

            this.DataFieldMarker.Visibility = System.Windows.Visibility.Collapsed;
            this.ExpressionMarker.Visibility = System.Windows.Visibility.Collapsed;
            this.VisibleMarker.Visibility = System.Windows.Visibility.Collapsed;
            this.renderSurface.Visibility = System.Windows.Visibility.Collapsed;

            // Both editors are collapsed first, so only the chosen one ends up visible.
            this.textBox.Visibility = System.Windows.Visibility.Collapsed;
            this.maskedTextBox.Visibility = System.Windows.Visibility.Collapsed;
            
            if (string.IsNullOrWhiteSpace(textItem.InputMaskPattern))
            {
                this.textBox.Visibility = System.Windows.Visibility.Visible;
                UIElementExtensions.FocusAfterDelay(textBox, 100);

                this.textBox.SelectionStart = this.textBox.Text.Length;
            }
            else 
            {
                this.maskedTextBox.Visibility = System.Windows.Visibility.Visible;
                UIElementExtensions.FocusAfterDelay(maskedTextBox, 100);

                this.maskedTextBox.SelectionStart = this.maskedTextBox.Text.Length;
            }
        }
    }


    /// <summary>
    /// Despite the name, this only leaves edit mode. If an editor is visible, its text is committed
    /// and it is collapsed. The surface is then shown and markers are recomputed from the item; the
    /// visible marker appears when the item is NOT Visible. Called outside edit mode, it just
    /// refreshes the surface and markers.
    /// </summary>
    internal void ToggleEditMode()
    {
        if (this.textBox.Visibility == Visibility.Visible || this.maskedTextBox.Visibility == Visibility.Visible)
        {
            this.TransferText(true);

            this.textBox.Visibility = System.Windows.Visibility.Collapsed;
            this.maskedTextBox.Visibility = System.Windows.Visibility.Collapsed;
            
        }

        this.renderSurface.Visibility = System.Windows.Visibility.Visible;

        this.DataFieldMarker.Visibility = (this.HasDataField() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        this.ExpressionMarker.Visibility = ((string.IsNullOrEmpty(this.GetItem().Expression)== false) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        this.VisibleMarker.Visibility = (!this.GetItem().Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);

        this.UpdateTextBoxLayout();
    }


    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        this.UpdateTextBoxLayout();
    }


    /// <summary>
    /// Sizes both editors to the border's inner area. For example, a 200×50 border with zero
    /// padding and a thickness of 1 on each side gives 198×48. A result that is not positive,
    /// including NaN from an unset Width, leaves the editor size unchanged.
    /// </summary>
    private void UpdateTextBoxLayout()
    {
        double horPading = this.border.Padding.Left + this.border.Padding.Right;
        double verPadding = this.border.Padding.Bottom + this.border.Padding.Top;
        double borderBorderHorPadding = this.border.BorderThickness.Left + this.border.BorderThickness.Right;
        double borderBorderVerPadding = this.border.BorderThickness.Top + this.border.BorderThickness.Bottom;
        double w = this.border.Width - horPading - borderBorderHorPadding;
        double h = this.border.Height - verPadding - borderBorderVerPadding;

        this.textBox.SetValue(System.Windows.Controls.Canvas.LeftProperty, 0.0);
        this.maskedTextBox.SetValue(System.Windows.Controls.Canvas.LeftProperty, 0.0);

        this.textBox.SetValue(System.Windows.Controls.Canvas.TopProperty, 0.0);
        this.maskedTextBox.SetValue(System.Windows.Controls.Canvas.TopProperty, 0.0);

        if (w > 0)
        {
            this.textBox.Width = this.maskedTextBox.Width = w;
        }
        if (h > 0)
        {
            this.textBox.Height = this.maskedTextBox.Height = h;
        }

        if (this.textItem != null)
        {
            // The item's text padding, held in item units, becomes editor padding in pixels, so
            // edited text lines up with the rendered text.
            this.textBox.Padding = this.maskedTextBox.Padding = new System.Windows.Thickness(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.TextPadding.Left), Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.TextPadding.Top), Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.TextPadding.Right), Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.TextPadding.Bottom));
        }
        

        // Only an item with no back colour and no visible border gets the placeholder brush as
        // background, so an otherwise invisible element can still be seen on the design surface.
        if (string.IsNullOrEmpty(this.textItem.BackColorHex) && this.textItem.BackColor == Neodynamic.SDK.Printing.Color.Transparent)
        {
            if (this.textItem.BorderColor == Neodynamic.SDK.Printing.Color.Transparent || (this.textItem.BorderThickness.Bottom == 0 && this.textItem.BorderThickness.Left == 0 && this.textItem.BorderThickness.Right == 0 && this.textItem.BorderThickness.Top == 0))
            {
                this.border.Background = ElementBrushes.CreateBorderBrush(this.border.Width, this.border.Height);
            }
        }

        this.UpdateMarkers();
    }


    /// <summary>
    /// With commit set, takes the text from whichever editor is visible into renderSurface.Tag. A
    /// masked editor whose mask is not complete yields an empty string. Only if the text was
    /// modified does it update both the item and the surface's own cloned item, then redraw.
    /// Without commit, it copies Tag into both editors.
    /// </summary>
    internal void TransferText(bool commit)
    {
        if (commit)
        {
            this.renderSurface.Tag = (this.textBox.Visibility == Visibility.Visible ? this.textBox.Text : (this.maskedTextBox.MaskCompleted ? this.maskedTextBox.MaskProvider.ToString() : string.Empty));

            if (this.isTextModified)
            {
                this.textItem.Text = (string)this.renderSurface.Tag;
                ((Neodynamic.SDK.Printing.TextItem)this.renderSurface.GetItem()).Text = this.textItem.Text;
                this.renderSurface.InvalidateVisual();
            }
        }
        else
        {
            this.maskedTextBox.Text = this.textBox.Text = (string)this.renderSurface.Tag;
        }
    }


    /// <summary>
    /// False when no TextItem is set or its DataField is null or empty.
    /// </summary>
    internal bool HasDataField()
    {
        if (this.textItem == null)
            return false;

        return !string.IsNullOrEmpty(this.textItem.DataField);
    }


    internal override double GetRotationAngle()
    {
        return base.GetRotationAngle();
    }


    internal override void SetRotationAngle(double value)
    {
        base.SetRotationAngle(value);
        // Truncated angles that are multiples of 90, such as 180.7, 0 or -90, use
        // nearest-neighbour scaling to keep the bitmap crisp. Others, such as 45, use high-quality
        // scaling.
        if ((int)value % 90 == 0)
        {
            RenderOptions.SetBitmapScalingMode(this.renderSurface, BitmapScalingMode.NearestNeighbor);
        }
        else
        {
            RenderOptions.SetBitmapScalingMode(this.renderSurface, BitmapScalingMode.HighQuality);
        }
    }


    /// <summary>
    /// The copy is a new editor with the base state copied over; isEditEnabled is set separately
    /// here.
    /// </summary>
    internal override LabelElement CreateCopy()
    {
        TextItemEditor clone = new TextItemEditor();
        this.CopyStateTo(clone);
        clone.isEditEnabled = this.isEditEnabled;
        return clone;
    }


    protected internal override Neodynamic.SDK.Printing.Item GetItem()
    {
        return base.GetItem();
    }


    protected internal override void SetItem(Neodynamic.SDK.Printing.Item value)
    {
        base.SetItem(value);

        // Cleared first so the cast below decides the value on its own.
        this.textItem = null;
        // textItem is null whenever the item is not a TextItem. Most members below assume it is set.
        this.textItem = this.GetItem() as Neodynamic.SDK.Printing.TextItem;

    }

    #region Base class methods
    /// <summary>
    /// Besides the base work, this rebuilds the whole view from the item. It sets direction,
    /// alignment, mask, fonts and wrapping on both editors, auto-sizes the item, hands a clone to
    /// the render surface, and sizes, rotates and places the element. Finally it re-lays out the
    /// editors and markers.
    /// </summary>
    protected internal override void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        if (this.textItem != null)
        {
            // Native printer fonts are forced to left-to-right; other fonts follow the item's
            // RightToLeft flag.
            if (this.textItem.Font.IsNativePrinterFont)
            {
                this.textBox.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            }
            else
            {
                this.textBox.FlowDirection = (this.textItem.RightToLeft) ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight;
            }
            this.maskedTextBox.FlowDirection = this.textBox.FlowDirection;

            this.textBox.TextAlignment = Neodynamic.Windows.ThermalLabelEditor.FontUtils.ToWpfTextAlignment(this.textItem.TextAlignment);
            
            // Justify is turned into Left for native printer fonts.
            if (this.textItem.Font.IsNativePrinterFont && this.textBox.TextAlignment == System.Windows.TextAlignment.Justify)
            {
                this.textBox.TextAlignment = System.Windows.TextAlignment.Left;
            }
            this.maskedTextBox.TextAlignment = this.textBox.TextAlignment;

            
            // With a mask pattern, the item text is first cut to TextMask.Length characters and
            // loaded into the masked editor. If that does not complete the mask, both the item
            // text and the editor are emptied.
            if (!string.IsNullOrWhiteSpace(textItem.InputMaskPattern))
            {
                maskedTextBox.Mask = textItem.InputMaskPattern;
                maskedTextBox.PromptChar = textItem.InputMaskPromptChar;
                if (!string.IsNullOrEmpty(this.textItem.Text) && this.textItem.Text.Length > maskedTextBox.TextMask.Length)
                {
                    this.textItem.Text = this.textItem.Text.Substring(0, maskedTextBox.TextMask.Length);
                }

                maskedTextBox.Text = this.textItem.Text;

                if (!maskedTextBox.MaskCompleted)
                {
                    this.textItem.Text = maskedTextBox.Text = string.Empty;
                }
            }
            

            this.textBox.FontFamily = Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFontFamily(this.textItem.Font);
            
            
            // Native printer fonts get the standard size, a normal style, no decorations, no
            // wrapping and no Enter key. FontWeight is not set on this branch.
            if (this.textItem.Font.IsNativePrinterFont)
            {
                this.textBox.FontSize = Neodynamic.Windows.ThermalLabelEditor.FontUtils.GetStandardFontSize(this.textItem.Font);
                this.textBox.FontStyle = System.Windows.FontStyles.Normal;
                this.textBox.TextDecorations.Clear();
                this.textBox.TextWrapping = System.Windows.TextWrapping.NoWrap;

                maskedTextBox.AcceptsReturn = this.textBox.AcceptsReturn = false;

                this.renderSurface.Tag = this.textItem.Text;
                
            }
            else
            {
                // Other fonts take size, weight, style, strikeout and underline from the item.
                // Multiline controls both wrapping and whether Enter inserts a line break.
                this.textBox.FontSize = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.FontUnitToPixels(this.textItem.Font.Unit, this.textItem.Font.Size);
                this.textBox.FontWeight = ((this.textItem.Font.Bold) ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal);
                this.textBox.FontStyle = ((this.textItem.Font.Italic) ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal);

                this.textBox.TextDecorations.Clear();
                if (this.textItem.Font.Strikeout)
                {
                    this.textBox.TextDecorations.Add(System.Windows.TextDecorations.Strikethrough);
                }
                if (this.textItem.Font.Underline)
                {
                    this.textBox.TextDecorations.Add(System.Windows.TextDecorations.Underline);
                }

                this.textBox.TextWrapping = ((this.textItem.Multiline) ? TextWrapping.Wrap : TextWrapping.NoWrap);
                                    
                maskedTextBox.AcceptsReturn = this.textBox.AcceptsReturn = this.textItem.Multiline;

                this.renderSurface.Tag = this.textItem.Text;
                
            }

            // While editing, the visible editor gets the item text. In the plain editor the caret
            // is clamped to the new length: a caret at 10 with a 4-character text ends at 4.
            if (IsInEditingMode)
            {
                if (textBox.Visibility == Visibility.Visible)
                {
                    var caretIndex = Math.Min(this.textBox.CaretIndex, (this.textItem.Text ?? String.Empty).Length);

                    this.textBox.Text = textItem.Text;
                    this.textBox.CaretIndex = caretIndex;
                }
                else if (maskedTextBox.Visibility == Visibility.Visible)
                {
                    maskedTextBox.Text = textItem.Text;
                }
            }
            

            this.maskedTextBox.FontFamily = this.textBox.FontFamily;
            this.maskedTextBox.FontSize = this.textBox.FontSize;
            this.maskedTextBox.FontWeight = this.textBox.FontWeight;
            this.maskedTextBox.FontStyle = this.textBox.FontStyle;
            // The masked editor receives the same decorations collection instance as textBox, not
            // a separate one.
            this.maskedTextBox.TextDecorations = this.textBox.TextDecorations;
            this.maskedTextBox.TextWrapping = this.textBox.TextWrapping;
            
            //temp copy itemsDataField, mask and counterstep for this calcs
            string itemDataField = this.textItem.DataField;
            // DataField, Mask and CounterStep are cleared while sizing and cloning, so measurement
            // and rendering use literal text. They are restored after the clone is handed to the
            // surface, so the clone keeps them empty.
            this.textItem.DataField = String.Empty;

            string itemMask = this.textItem.Mask;
            this.textItem.Mask = String.Empty;

            int itemCounterStep = this.textItem.CounterStep;
            this.textItem.CounterStep = 0;

            //check to see if .Text is set to a valid value and not to any variable (data-fields, mask or counter).
            //Set a placeholder text if there is a variable being used so the getAutoSize functions can calculate the
            //size. This is usefull when loading a stored label definition and showing it at Desingtime
            //in the Editor  
            string itemText = this.textItem.Text;

            // Set when placeholder text is put into the item, so the empty original text can be
            // put back afterwards.
            bool modifTextAssHack = false;

            // The item is moved to the editor's unit without conversion before sizing.
            this.textItem.UnitType = this.GetUnit();

            bool setAutoSize = false;

            if (this.textItem.Sizing == TextSizing.AutoSize)
            {
                // Only when the text is empty but a data field, mask or counter supplies it does a
                // placeholder stand in. Without a data field this is a fixed string; otherwise it
                // is the data field name wrapped in two fixed strings.
                if((!String.IsNullOrEmpty(itemDataField) || !String.IsNullOrEmpty(itemMask) || itemCounterStep != 0) && String.IsNullOrEmpty(itemText))
                {
                    this.textItem.Text = (String.IsNullOrEmpty(itemDataField) ? EmbeddedStringLoader.GetString(381633293) : string.Concat(EmbeddedStringLoader.GetString(381633309), itemDataField, EmbeddedStringLoader.GetString(381633301)));
                    modifTextAssHack = true;
                }

                double currentWidth = this.textItem.Width;
                double currentHeight = this.textItem.Height;

                // If auto-sizing yields a width or height of 0 or less, the previous size is put
                // back.
                this.textItem.GetAutoSize(0, true);

                if (this.textItem.Width <= 0 || this.textItem.Height <= 0) {  this.textItem.Width = currentWidth; this.textItem.Height = currentHeight; }


                // Position is rounded to GetOrderIndex() decimals, and size is effectively rounded
                // up. With 2 decimals, width 1.234 rounds to 1.23; since 0.004 remains, it becomes
                // 1.24. A width of 1.236 rounds straight to 1.24 and stays there, so text is never
                // clipped by rounding.
                if (this.GetOrderIndex() > -1)
                {
                    this.textItem.X = Math.Round(this.textItem.X, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    this.textItem.Y = Math.Round(this.textItem.Y, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    double w = Math.Round(this.textItem.Width, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    if ((this.textItem.Width - w) > 0)
                    {
                        w = w + (double)1 / Math.Pow(10,this.GetOrderIndex()) ;
                    }
                    this.textItem.Width = w;
                    double h = Math.Round(this.textItem.Height, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    if ((this.textItem.Height - h) > 0)
                    {
                        h = h + (double)1 / Math.Pow(10,this.GetOrderIndex());
                    }
                    this.textItem.Height = h;
                }

                setAutoSize = true;
            }

            // The surface is sized in pixels from the item's size, and the border and element then
            // copy that size.
            this.renderSurface.Width = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.Width);
            this.renderSurface.Height = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.Height);

            // IsDesignTime is true only while the clone is taken, so the item itself ends with it
            // false.
            this.textItem.IsDesignTime = true;
            this.renderSurface.SetItem(this.textItem.Clone());
            this.renderSurface.SetDpi(this.GetScaleFactor());
            renderSurface.InvalidateVisual();
            this.textItem.IsDesignTime = false;


            if (modifTextAssHack) this.textItem.Text = itemText;


            //restore temp DataField, mask and counterstep
            this.textItem.DataField = itemDataField; 
            this.textItem.Mask = itemMask;
            this.textItem.CounterStep = itemCounterStep;


            // Calls the base directly, so this override's own handling is skipped: the modified
            // flag is not set and no geometry is written back.
            if (setAutoSize) base.RaisePropertyChanged(this, EmbeddedStringLoader.GetString(381639063));

            
            double w2 = this.renderSurface.Width;
            this.border.Width = w2;
            base.Width = w2;

            
            double h2 = this.renderSurface.Height;
            this.border.Height = h2;
            base.Height = h2;
            


            this.Rotation.Angle = this.textItem.RotationAngle;
            

            //update the translation taking care of RotationAngle.
            //The RotationAngle needs some modification because it's always rotates clockwise beting the design area (left,right,top,bottom) as the pivote.
            //All we need is to rotate it so it can be located inside the design area
            if(this.textItem.RotationAngle != 0)
            {
                // For a rotated item, the translation is shifted by half the difference between
                // the rotated bounds and the item size. For example, bounds 1 unit wide for an
                // item 2 units wide shift X by -0.5, so the rotation pivots around the element's
                // centre.
                System.Windows.Rect nr = RotationMath.GetRotatedBounds(new System.Windows.Rect(this.textItem.X, this.textItem.Y, this.textItem.Width,this.textItem.Height),this.textItem.RotationAngle);

                this.Translation.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.X + this.GetOriginX()+ (nr.Width - (double)this.textItem.Width) / 2);
                this.Translation.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.Y + this.GetOriginY() + (nr.Height - (double)this.textItem.Height) / 2);
            }
            else
            {
                this.Translation.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.X + this.GetOriginX());
                this.Translation.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.textItem.Y + this.GetOriginY());

            }


            // Same placeholder background rule as in UpdateTextBoxLayout, sized from the body.
            if (string.IsNullOrEmpty(this.textItem.BackColorHex) && this.textItem.BackColor == Neodynamic.SDK.Printing.Color.Transparent)
            {
                if (this.textItem.BorderColor == Neodynamic.SDK.Printing.Color.Transparent || (this.textItem.BorderThickness.Bottom == 0 && this.textItem.BorderThickness.Left == 0 && this.textItem.BorderThickness.Right == 0 && this.textItem.BorderThickness.Top == 0))
                {
                    this.border.Background = ElementBrushes.CreateBorderBrush(this.GetBodyWidth(), this.GetBodyHeight());
                }
            }

            //call UpdateTextBoxLayout() since there were changes in TextPadding and Text
            this.UpdateTextBoxLayout();

            // UpdateTextBoxLayout above already calls UpdateMarkers, so markers are refreshed
            // twice here.
            this.UpdateMarkers();


        }

    }


    /// <summary>
    /// Builds a clone of the item in the requested unit with values rounded to the given decimals.
    /// It also rotates this element to the snapped angle. The text comes from renderSurface.Tag, so
    /// uncommitted editor text is left out. It returns null when no TextItem is set.
    /// </summary>
    protected internal override Neodynamic.SDK.Printing.Item ToItemUnits(Neodynamic.SDK.Printing.UnitType unitType, int decimals)
    {
        if (this.textItem != null)
        {
            Neodynamic.SDK.Printing.TextItem item = this.textItem.Clone() as Neodynamic.SDK.Printing.TextItem;
            double newRAngle = GetRotationAngle();

            // Snaps the angle to a multiple of GetDecimalPlaces(). For example, with a value of 5,
            // an angle of 47 gives 47/5 = 9.4, rounded to 9, so 45.
            newRAngle = this.NormalizeAngle(this.GetDecimalPlaces() * (int)System.Math.Round(newRAngle / this.GetDecimalPlaces()));

            // Native printer fonts are pushed to the nearest quarter turn, with the upper bound of
            // each range inclusive. So 45 goes to 0, 100 to 90, 136 to 180 and 316 to 0.
            if (item.Font.IsNativePrinterFont == true && (newRAngle % 90) != 0)
            {
                if (newRAngle > 45 && newRAngle <= 135)
                {
                    newRAngle = 90;
                }
                else if (newRAngle > 135 && newRAngle <= 225)
                {
                    newRAngle = 180;
                }
                else if (newRAngle > 225 && newRAngle <= 315)
                {
                    newRAngle = 270;
                }
                else
                {
                    newRAngle = 0;
                }
            }

            SetRotationAngle(newRAngle);
            item.RotationAngle = (int)newRAngle;


            // As in RaisePropertyChanged, a rotated item's position is the top-left of the rotated
            // bounds of the translated body.
            if (item.RotationAngle != 0)
            {
                System.Windows.Rect realRect = RotationMath.GetRotatedBounds(new System.Windows.Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()), item.RotationAngle);
                item.X = DoubleExtensions.RoundToDecimals(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(realRect.X, unitType) - this.GetOriginX(), decimals);
                item.Y = DoubleExtensions.RoundToDecimals(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(realRect.Y, unitType) - this.GetOriginY(), decimals);
            }
            else
            {
                item.X = DoubleExtensions.RoundToDecimals(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetTranslationX(), unitType) - this.GetOriginX(), decimals);
                item.Y = DoubleExtensions.RoundToDecimals(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetTranslationY(), unitType) - this.GetOriginY(), decimals);
            }


            item.Width = DoubleExtensions.RoundToDecimals(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetBodyWidth(), unitType), decimals);
            item.Height = DoubleExtensions.RoundToDecimals(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetBodyHeight(), unitType), decimals);

            item.Text = (string)this.renderSurface.Tag;
            
            return item;
        }

        return null;
    }

    #endregion


    /// <summary>
    /// Adds a handler without a lock. It reads the current list, builds a combined one and swaps it
    /// in only if the field still holds what was read; otherwise it retries with the newer value.
    /// </summary>
    public void AddTextChanged(Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler d)
    {
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler1 = this.textChanged;
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler2;
        do
        {
            handler2 = handler1;
            Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler3 = (Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler)System.Delegate.Combine(handler2, d);
            handler1 = System.Threading.Interlocked.CompareExchange<Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler>(ref textChanged, handler3, handler2);
        } while ((object)handler1 != (object)handler2);
    }


    /// <summary>
    /// Same compare-and-swap retry loop as AddTextChanged, using Delegate.Remove.
    /// </summary>
    public void RemoveTextChanged(Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler d)
    {
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler1 = this.textChanged;
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler2;
        do
        {
            handler2 = handler1;
            Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler3 = (Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler)System.Delegate.Remove(handler2, d);
            handler1 = System.Threading.Interlocked.CompareExchange<Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler>(ref textChanged, handler3, handler2);
        } while ((object)handler1 != (object)handler2);
    }

    /// <summary>
    /// Listeners receive the TextItem as sender rather than this editor.
    /// </summary>
    protected void RaiseTextChanged(Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs e)
    {
        if (this.textChanged != null)
        {
            this.textChanged(this.textItem, e);
        }
    }


    /// <summary>
    /// Identifies this element as text to code that works with the base LabelElement.
    /// </summary>
    internal override ElementKind GetElementKind()
    {
        return ElementKind.Text;
    }
}
