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
    private readonly System.Windows.Controls.Border cu;
    private readonly System.Windows.Controls.Canvas cv;
    private readonly System.Windows.Controls.TextBox cw;
    private readonly SkiaRenderSurface cx;
    private Neodynamic.SDK.Printing.TextItem db;

    internal bool isTextModified = false;
    internal bool isEditEnabled = true;

    private Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler dc;
    private readonly MaskedTextBox da;


    public TextItemEditor()
        : base()
    {
        cu = new System.Windows.Controls.Border();
        cv = new System.Windows.Controls.Canvas();
        cw = new System.Windows.Controls.TextBox();
        cx = new SkiaRenderSurface();
        da = new MaskedTextBox();


        System.Windows.Media.Brush bg = System.Windows.Media.Brushes.OldLace;

        this.da.Background = this.cw.Background = bg;
        this.da.BorderThickness = this.cw.BorderThickness = new System.Windows.Thickness(0);
        
        this.da.AcceptsReturn = this.cw.AcceptsReturn = true;
        this.da.TextWrapping = this.cw.TextWrapping = TextWrapping.Wrap;

        this.da.ContextMenu = this.cw.ContextMenu = null;
        
        this.da.Visibility = this.cw.Visibility = System.Windows.Visibility.Collapsed;
        
        this.cv.Children.Add(this.cw);
        this.cv.Children.Add(this.da);
        this.cv.Children.Add(this.cx);

        
        this.cu.BorderBrush = System.Windows.Media.Brushes.Black;
        this.cu.Child = this.cv;

        
        this.cu.Name = this.CreateUniqueId();
        this.da.Name = this.cw.Name = this.cu.Name;
        this.cv.Name = this.cu.Name;
        this.cx.Name = this.cu.Name;

        this.DataFieldMarker.ApplyName(this.cu.Name);
        this.ExpressionMarker.ApplyName(this.cu.Name);
        this.VisibleMarker.ApplyName(this.cu.Name);
        

        this.Body = this.cu;
        base.Children.Add(this.cu);

        

        this.SizeChanged += this.OnSizeChanged;

        this.cw.KeyUp += this.OnTextBoxKeyUp;
        this.cw.KeyDown += this.OnTextBoxKeyDown;
        this.cw.TextChanged += this.OnTextBoxTextChanged;
        this.cw.PreviewKeyDown += this.OnTextBoxPreviewKeyDown;


        base.Children.Add(this.Outline);
        base.Children.Add(this.DataFieldMarker);
        base.Children.Add(this.LockedMarker);
        base.Children.Add(this.EditableMarker);
        base.Children.Add(this.ExpressionMarker);
        base.Children.Add(this.VisibleMarker);
        base.Children.Add(this.CommentsMarker);
        base.Children.Add(this.ReadOnlyMarker);
    }


    internal override string GetBodyName()
    {
        return base.GetBodyName();
    }

    internal override void SetBodyName(string value)
    {
        this.cu.Name = value;

        this.da.Name = this.cw.Name = this.cu.Name;
        this.cv.Name = this.cu.Name;
        this.cx.Name = this.cu.Name;
    }


    protected override void RaisePropertyChanged(LabelElement container, string propName)
    {
        base.RaisePropertyChanged(container, propName);

        // Any property change marks the text as modified, so the next commit writes Tag back to
        // the item even if no key was typed.
        this.isTextModified = true;
        
        // On a unit change, corner radius, border and padding are converted from the item's old
        // UnitType before UnitType is overwritten. Swapping these steps would make every
        // conversion a no-op.
        if (propName == EmbeddedStringLoader.GetString(381639043))
        {
            //if unitType has changed then convert all mesurements to the new unitType
            if (this.db != null)
            {
                this.db.CornerRadius.BottomLeft = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.CornerRadius.BottomLeft, this.GetUnit(), 96);
                this.db.CornerRadius.BottomRight = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.CornerRadius.BottomRight, this.GetUnit(), 96);
                this.db.CornerRadius.TopLeft = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.CornerRadius.TopLeft, this.GetUnit(), 96);
                this.db.CornerRadius.TopRight = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.CornerRadius.TopRight, this.GetUnit(), 96);

                this.db.BorderThickness.Bottom = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.BorderThickness.Bottom, this.GetUnit(), 96);
                this.db.BorderThickness.Left = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.BorderThickness.Left, this.GetUnit(), 96);
                this.db.BorderThickness.Right = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.BorderThickness.Right, this.GetUnit(), 96);
                this.db.BorderThickness.Top = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.BorderThickness.Top, this.GetUnit(), 96);

                this.db.TextPadding.Bottom = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.TextPadding.Bottom, this.GetUnit(), 96);
                this.db.TextPadding.Left = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.TextPadding.Left, this.GetUnit(), 96);
                this.db.TextPadding.Right = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.TextPadding.Right, this.GetUnit(), 96);
                this.db.TextPadding.Top = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ConvertUnit(this.db.UnitType, this.db.TextPadding.Top, this.GetUnit(), 96);

                this.db.UnitType = this.GetUnit();
            }
        }
        if (propName == EmbeddedStringLoader.GetString(381639035))
        {
            this.cx.SetDpi(this.GetScaleFactor());
            cx.InvalidateVisual();
        }


        if (container is TextItemEditor && this.db != null)
        {
            bool updateSize = false;

            if (propName == EmbeddedStringLoader.GetString(381639024) || propName == EmbeddedStringLoader.GetString(381639008))
            {
                updateSize = true;
            }

            if (updateSize)
            {
                // Normalizing first keeps the stored integer angle within the range NormalizeAngle
                // produces.
                double angle = this.NormalizeAngle(GetRotationAngle());
                SetRotationAngle(angle);
                // The cast truncates, so a fractional canvas angle is stored rounded toward zero.
                db.RotationAngle = (int)angle;

                // 360 is treated like 0 here; any other angle stores the rotated bounding-box
                // corner as the item position.
                if (db.RotationAngle != 0 && db.RotationAngle != 360)
                {
                    System.Windows.Rect r = RotationMath.GetRotatedBounds(new System.Windows.Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()),db.RotationAngle);
                    db.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(r.X, this.GetUnit()) - GetOriginX();
                    db.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(r.Y, this.GetUnit()) - GetOriginY();

                }
                else
                {
                    db.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetTranslationX(), this.GetUnit()) - GetOriginX();
                    db.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetTranslationY(), this.GetUnit()) - GetOriginY(); 
                }
                
                
                db.Width = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetBodyWidth(), this.GetUnit());
                db.Height = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.PixelsToUnit(this.GetBodyHeight(), this.GetUnit());
                
                this.RefreshDetails();
            }
        }

    }


    private void OnTextBoxTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        // Text at or beyond MaxLength is cut to MaxLength and the caret moved to the end. A
        // MaxLength of zero or less means no limit.
        if (this.db.MaxLength > 0)
        {
            if (this.cw.Text.Length >= this.db.MaxLength)
            {
                // Assigning Text here raises TextChanged again. That inner pass finds the length
                // equal to MaxLength and assigns the same text once more.
                this.cw.Text = this.cw.Text.Substring(0, this.db.MaxLength);
                this.cw.CaretIndex = this.cw.Text.Length;
            }
        }

        this.RaiseTextChanged(new Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs(this.cw.Text));
    }


    private void OnTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Navigation and deletion keys pass even at the limit, so a full box can still be edited
        // down.
        if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Delete || e.Key == Key.Back)
            return;


        // At the limit any other key is swallowed before the text box sees it.
        if (this.db.MaxLength > 0 && this.cw.Text.Length >= this.db.MaxLength)
        {
            this.cw.Text = this.cw.Text.Substring(0, this.db.MaxLength);
            this.cw.CaretIndex = this.cw.Text.Length;
            e.Handled = true;
        }

    }


    private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
    {
        // Tab is consumed so it does not move focus out of the editor.
        if (e.Key == Key.Tab)
        {
            e.Handled = true;
        }
    }

    
    private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
    {
        // Modified means differing from the last committed text held in Tag.
        this.isTextModified = (string) this.cx.Tag != this.cw.Text;
        
        if (e.Key == Key.Escape)
        {
            this.ToggleEditMode();
        }
            
    }

    public bool IsInEditingMode
    {
        get
        {
            return cw.Visibility == Visibility.Visible || da.Visibility == Visibility.Visible;
        }
    }

    internal void ShowEditor()
    {
        // Read-only items and disabled editing never show an editor.
        if (this.isEditEnabled && !this.GetItem().ReadOnly)
        {
            // The boxes are loaded from the committed text before they are shown, discarding any
            // uncommitted typing.
            this.TransferText(false);

            this.DataFieldMarker.Visibility = System.Windows.Visibility.Collapsed;
            this.ExpressionMarker.Visibility = System.Windows.Visibility.Collapsed;
            this.VisibleMarker.Visibility = System.Windows.Visibility.Collapsed;
            this.cx.Visibility = System.Windows.Visibility.Collapsed;

            this.cw.Visibility = System.Windows.Visibility.Collapsed;
            this.da.Visibility = System.Windows.Visibility.Collapsed;
            
            // Only one box is visible at a time; the masked box is used whenever a non-blank mask
            // pattern exists.
            if (string.IsNullOrWhiteSpace(db.InputMaskPattern))
            {
                this.cw.Visibility = System.Windows.Visibility.Visible;
                // Focus is deferred, presumably so that it is set after the box is laid out.
                UIElementExtensions.FocusAfterDelay(cw, 100);

                this.cw.SelectionStart = this.cw.Text.Length;
            }
            else 
            {
                this.da.Visibility = System.Windows.Visibility.Visible;
                UIElementExtensions.FocusAfterDelay(da, 100);

                this.da.SelectionStart = this.da.Text.Length;
            }
        }
    }


    internal void ToggleEditMode()
    {
        // Committing happens only when an editor is open. The rest always runs, so calling this
        // when not editing just refreshes markers and layout.
        if (this.cw.Visibility == Visibility.Visible || this.da.Visibility == Visibility.Visible)
        {
            this.TransferText(true);

            this.cw.Visibility = System.Windows.Visibility.Collapsed;
            this.da.Visibility = System.Windows.Visibility.Collapsed;
            
        }

        this.cx.Visibility = System.Windows.Visibility.Visible;

        this.DataFieldMarker.Visibility = (this.HasDataField() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        this.ExpressionMarker.Visibility = ((string.IsNullOrEmpty(this.GetItem().Expression)== false) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        // This marker shows when the item is NOT visible.
        this.VisibleMarker.Visibility = (!this.GetItem().Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);

        this.UpdateTextBoxLayout();
    }


    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        this.UpdateTextBoxLayout();
    }


    private void UpdateTextBoxLayout()
    {
        double horPading = this.cu.Padding.Left + this.cu.Padding.Right;
        double verPadding = this.cu.Padding.Bottom + this.cu.Padding.Top;
        double borderBorderHorPadding = this.cu.BorderThickness.Left + this.cu.BorderThickness.Right;
        double borderBorderVerPadding = this.cu.BorderThickness.Top + this.cu.BorderThickness.Bottom;
        // The inner size excludes padding and border. Sizes are applied only when positive, so a
        // tiny body keeps the previous box size.
        double w = this.cu.Width - horPading - borderBorderHorPadding;
        double h = this.cu.Height - verPadding - borderBorderVerPadding;

        this.cw.SetValue(System.Windows.Controls.Canvas.LeftProperty, 0.0);
        this.da.SetValue(System.Windows.Controls.Canvas.LeftProperty, 0.0);

        this.cw.SetValue(System.Windows.Controls.Canvas.TopProperty, 0.0);
        this.da.SetValue(System.Windows.Controls.Canvas.TopProperty, 0.0);

        if (w > 0)
        {
            this.cw.Width = this.da.Width = w;
        }
        if (h > 0)
        {
            this.cw.Height = this.da.Height = h;
        }

        if (this.db != null)
        {
            this.cw.Padding = this.da.Padding = new System.Windows.Thickness(Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.TextPadding.Left), Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.TextPadding.Top), Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.TextPadding.Right), Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.TextPadding.Bottom));
        }
        

        // A checker-style brush is used only when the item has no back color and no visible
        // border, so transparent items stay visible on the canvas.
        if (string.IsNullOrEmpty(this.db.BackColorHex) && this.db.BackColor == Neodynamic.SDK.Printing.Color.Transparent)
        {
            if (this.db.BorderColor == Neodynamic.SDK.Printing.Color.Transparent || (this.db.BorderThickness.Bottom == 0 && this.db.BorderThickness.Left == 0 && this.db.BorderThickness.Right == 0 && this.db.BorderThickness.Top == 0))
            {
                this.cu.Background = ElementBrushes.CreateBorderBrush(this.cu.Width, this.cu.Height);
            }
        }

        this.UpdateMarkers();
    }


    internal void TransferText(bool commit)
    {
        if (commit)
        {
            // From the masked box, text is taken only when the mask is complete; otherwise the
            // committed text becomes empty.
            this.cx.Tag = (this.cw.Visibility == Visibility.Visible ? this.cw.Text : (this.da.MaskCompleted ? this.da.MaskProvider.ToString() : string.Empty));

            // Unmodified text is still copied to Tag, but the item and render surface are left
            // untouched.
            if (this.isTextModified)
            {
                this.db.Text = (string)this.cx.Tag;
                ((Neodynamic.SDK.Printing.TextItem)this.cx.GetItem()).Text = this.db.Text;
                this.cx.InvalidateVisual();
            }
        }
        else
        {
            this.da.Text = this.cw.Text = (string)this.cx.Tag;
        }
    }


    internal bool HasDataField()
    {
        if (this.db == null)
            return false;

        return !string.IsNullOrEmpty(this.db.DataField);
    }


    internal override double GetRotationAngle()
    {
        return base.GetRotationAngle();
    }


    internal override void SetRotationAngle(double value)
    {
        base.SetRotationAngle(value);
        // Right-angle rotations use nearest-neighbour scaling so printer pixels stay crisp; other
        // angles use smoothing. The int cast means 90.5 counts as a right angle.
        if ((int)value % 90 == 0)
        {
            RenderOptions.SetBitmapScalingMode(this.cx, BitmapScalingMode.NearestNeighbor);
        }
        else
        {
            RenderOptions.SetBitmapScalingMode(this.cx, BitmapScalingMode.HighQuality);
        }
    }


    internal override LabelElement CreateCopy()
    {
        TextItemEditor clone = new TextItemEditor();
        this.CopyStateTo(clone);
        // isEditEnabled is copied separately after CopyStateTo.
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

        this.db = null;
        // db is null whenever the item is not a TextItem. Most members below assume it is set.
        this.db = this.GetItem() as Neodynamic.SDK.Printing.TextItem;

    }

    #region Base class methods
    protected internal override void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        if (this.db != null)
        {
            // Printer-native fonts are always laid out left to right, justified alignment falls
            // back to left, and they never wrap or take returns.
            if (this.db.Font.IsNativePrinterFont)
            {
                this.cw.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            }
            else
            {
                this.cw.FlowDirection = (this.db.RightToLeft) ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight;
            }
            this.da.FlowDirection = this.cw.FlowDirection;

            this.cw.TextAlignment = Neodynamic.Windows.ThermalLabelEditor.FontUtils.ToWpfTextAlignment(this.db.TextAlignment);
            
            if (this.db.Font.IsNativePrinterFont && this.cw.TextAlignment == System.Windows.TextAlignment.Justify)
            {
                this.cw.TextAlignment = System.Windows.TextAlignment.Left;
            }
            this.da.TextAlignment = this.cw.TextAlignment;

            
            if (!string.IsNullOrWhiteSpace(db.InputMaskPattern))
            {
                da.Mask = db.InputMaskPattern;
                da.PromptChar = db.InputMaskPromptChar;
                // The text is cut to the mask length before assignment. If it still does not
                // complete the mask, both the item text and the box are cleared.
                if (!string.IsNullOrEmpty(this.db.Text) && this.db.Text.Length > da.TextMask.Length)
                {
                    this.db.Text = this.db.Text.Substring(0, da.TextMask.Length);
                }

                da.Text = this.db.Text;

                if (!da.MaskCompleted)
                {
                    this.db.Text = da.Text = string.Empty;
                }
            }
            

            this.cw.FontFamily = Neodynamic.Windows.ThermalLabelEditor.FontUtils.ConvertToFontFamily(this.db.Font);
            
            
            if (this.db.Font.IsNativePrinterFont)
            {
                this.cw.FontSize = Neodynamic.Windows.ThermalLabelEditor.FontUtils.GetStandardFontSize(this.db.Font);
                this.cw.FontStyle = System.Windows.FontStyles.Normal;
                this.cw.TextDecorations.Clear();
                this.cw.TextWrapping = System.Windows.TextWrapping.NoWrap;

                da.AcceptsReturn = this.cw.AcceptsReturn = false;

                this.cx.Tag = this.db.Text;
                
            }
            else
            {
                this.cw.FontSize = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.FontUnitToPixels(this.db.Font.Unit, this.db.Font.Size);
                this.cw.FontWeight = ((this.db.Font.Bold) ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal);
                this.cw.FontStyle = ((this.db.Font.Italic) ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal);

                this.cw.TextDecorations.Clear();
                if (this.db.Font.Strikeout)
                {
                    this.cw.TextDecorations.Add(System.Windows.TextDecorations.Strikethrough);
                }
                if (this.db.Font.Underline)
                {
                    this.cw.TextDecorations.Add(System.Windows.TextDecorations.Underline);
                }

                this.cw.TextWrapping = ((this.db.Multiline) ? TextWrapping.Wrap : TextWrapping.NoWrap);
                                    
                da.AcceptsReturn = this.cw.AcceptsReturn = this.db.Multiline;

                this.cx.Tag = this.db.Text;
                
            }

            if (IsInEditingMode)
            {
                if (cw.Visibility == Visibility.Visible)
                {
                    // The caret is clamped to the new text length so it stays in range when the
                    // text shrinks.
                    var caretIndex = Math.Min(this.cw.CaretIndex, (this.db.Text ?? String.Empty).Length);

                    this.cw.Text = db.Text;
                    this.cw.CaretIndex = caretIndex;
                }
                else if (da.Visibility == Visibility.Visible)
                {
                    da.Text = db.Text;
                }
            }
            

            // The masked box mirrors every font setting of the plain box, so these copies must
            // follow all changes to the plain box.
            this.da.FontFamily = this.cw.FontFamily;
            this.da.FontSize = this.cw.FontSize;
            this.da.FontWeight = this.cw.FontWeight;
            this.da.FontStyle = this.cw.FontStyle;
            this.da.TextDecorations = this.cw.TextDecorations;
            this.da.TextWrapping = this.cw.TextWrapping;
            
            //temp copy itemsDataField, mask and counterstep for this calcs
            string itemDataField = this.db.DataField;
            // DataField, Mask and CounterStep are cleared for the auto-size and render pass below,
            // then restored further down. Any early return between here and the restore would
            // leave the item stripped of them.
            this.db.DataField = String.Empty;

            string itemMask = this.db.Mask;
            this.db.Mask = String.Empty;

            int itemCounterStep = this.db.CounterStep;
            this.db.CounterStep = 0;

            //check to see if .Text is set to a valid value and not to any variable (data-fields, mask or counter).
            //Set a placeholder text if there is a variable being used so the getAutoSize functions can calculate the
            //size. This is usefull when loading a stored label definition and showing it at Desingtime
            //in the Editor  
            string itemText = this.db.Text;

            bool modifTextAssHack = false;

            // GetAutoSize and ToPixels below assume the item is in the editor's current unit.
            this.db.UnitType = this.GetUnit();

            bool setAutoSize = false;

            if (this.db.Sizing == TextSizing.AutoSize)
            {
                // An auto-sized item whose text comes from a data field, mask or counter may have
                // empty Text. Placeholder text is set here so GetAutoSize has something to
                // measure; it is put back after rendering.
                if((!String.IsNullOrEmpty(itemDataField) || !String.IsNullOrEmpty(itemMask) || itemCounterStep != 0) && String.IsNullOrEmpty(itemText))
                {
                    this.db.Text = (String.IsNullOrEmpty(itemDataField) ? EmbeddedStringLoader.GetString(381633293) : string.Concat(EmbeddedStringLoader.GetString(381633309), itemDataField, EmbeddedStringLoader.GetString(381633301)));
                    modifTextAssHack = true;
                }

                double currentWidth = this.db.Width;
                double currentHeight = this.db.Height;

                this.db.GetAutoSize(0, true);

                // If GetAutoSize yields a zero or negative size, the previous size is kept so the
                // element does not collapse.
                if (this.db.Width <= 0 || this.db.Height <= 0) {  this.db.Width = currentWidth; this.db.Height = currentHeight; }


                if (this.GetOrderIndex() > -1)
                {
                    this.db.X = Math.Round(this.db.X, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    this.db.Y = Math.Round(this.db.Y, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    double w = Math.Round(this.db.Width, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    if ((this.db.Width - w) > 0)
                    {
                        w = w + (double)1 / Math.Pow(10,this.GetOrderIndex()) ;
                    }
                    this.db.Width = w;
                    double h = Math.Round(this.db.Height, this.GetOrderIndex(), MidpointRounding.AwayFromZero);
                    if ((this.db.Height - h) > 0)
                    {
                        h = h + (double)1 / Math.Pow(10,this.GetOrderIndex());
                    }
                    this.db.Height = h;
                }

                setAutoSize = true;
            }

            this.cx.Width = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.Width);
            this.cx.Height = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.Height);

            // IsDesignTime is raised only around cloning and rendering the copy. The clone
            // captures it, while the live item is left with it false.
            this.db.IsDesignTime = true;
            this.cx.SetItem(this.db.Clone());
            this.cx.SetDpi(this.GetScaleFactor());
            cx.InvalidateVisual();
            this.db.IsDesignTime = false;


            // Restores the empty text only when a placeholder was injected, so real text is never
            // overwritten.
            if (modifTextAssHack) this.db.Text = itemText;


            //restore temp DataField, mask and counterstep
            this.db.DataField = itemDataField; 
            this.db.Mask = itemMask;
            this.db.CounterStep = itemCounterStep;


            // Raised through base so this class's override does not run again and flag the text as
            // modified.
            if (setAutoSize) base.RaisePropertyChanged(this, EmbeddedStringLoader.GetString(381639063));

            
            double w2 = this.cx.Width;
            this.cu.Width = w2;
            base.Width = w2;

            
            double h2 = this.cx.Height;
            this.cu.Height = h2;
            base.Height = h2;
            


            this.Rotation.Angle = this.db.RotationAngle;
            

            //update the translation taking care of RotationAngle.
            //The RotationAngle needs some modification because it's always rotates clockwise beting the design area (left,right,top,bottom) as the pivote.
            //All we need is to rotate it so it can be located inside the design area
            if(this.db.RotationAngle != 0)
            {
                System.Windows.Rect nr = RotationMath.GetRotatedBounds(new System.Windows.Rect(this.db.X, this.db.Y, this.db.Width,this.db.Height),this.db.RotationAngle);

                this.Translation.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.X + this.GetOriginX()+ (nr.Width - (double)this.db.Width) / 2);
                this.Translation.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.Y + this.GetOriginY() + (nr.Height - (double)this.db.Height) / 2);
            }
            else
            {
                this.Translation.X = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.X + this.GetOriginX());
                this.Translation.Y = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.ToPixels(this.GetUnit(), this.db.Y + this.GetOriginY());

            }


            if (string.IsNullOrEmpty(this.db.BackColorHex) && this.db.BackColor == Neodynamic.SDK.Printing.Color.Transparent)
            {
                if (this.db.BorderColor == Neodynamic.SDK.Printing.Color.Transparent || (this.db.BorderThickness.Bottom == 0 && this.db.BorderThickness.Left == 0 && this.db.BorderThickness.Right == 0 && this.db.BorderThickness.Top == 0))
                {
                    this.cu.Background = ElementBrushes.CreateBorderBrush(this.GetBodyWidth(), this.GetBodyHeight());
                }
            }

            //call UpdateTextBoxLayout() since there were changes in TextPadding and Text
            this.UpdateTextBoxLayout();

            this.UpdateMarkers();


        }

    }


    protected internal override Neodynamic.SDK.Printing.Item ToItemUnits(Neodynamic.SDK.Printing.UnitType unitType, int decimals)
    {
        if (this.db != null)
        {
            Neodynamic.SDK.Printing.TextItem item = this.db.Clone() as Neodynamic.SDK.Printing.TextItem;
            double newRAngle = GetRotationAngle();

            // The angle is snapped to a multiple of GetDecimalPlaces() before normalizing.
            // Example: step 5, 47.4 becomes 5 * round(9.48) = 45.
            newRAngle = this.NormalizeAngle(this.GetDecimalPlaces() * (int)System.Math.Round(newRAngle / this.GetDecimalPlaces()));

            // Printer-native fonts only print at right angles, so any other angle goes to the
            // nearest quadrant. Example: 46 to 135 becomes 90, and 316 to 45 becomes 0.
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

            // This also changes the on-canvas rotation, so exporting snaps the element's own angle
            // as well.
            SetRotationAngle(newRAngle);
            item.RotationAngle = (int)newRAngle;


            if (item.RotationAngle != 0)
            {
                // For rotated items the stored X/Y is the corner of the rotated bounding box, not
                // of the unrotated body.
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

            // The text comes from the render surface's Tag, which holds the last committed text
            // rather than what is currently typed.
            item.Text = (string)this.cx.Tag;
            
            return item;
        }

        return null;
    }

    #endregion


    public void AddTextChanged(Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler d)
    {
        // Lock-free add: retried until no other thread has replaced the handler between the read
        // and the swap.
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler1 = this.dc;
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler2;
        do
        {
            handler2 = handler1;
            Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler3 = (Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler)System.Delegate.Combine(handler2, d);
            handler1 = System.Threading.Interlocked.CompareExchange<Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler>(ref dc, handler3, handler2);
        } while ((object)handler1 != (object)handler2);
    }


    public void RemoveTextChanged(Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler d)
    {
        // Lock-free remove with the same retry loop as AddTextChanged.
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler1 = this.dc;
        Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler2;
        do
        {
            handler2 = handler1;
            Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler handler3 = (Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler)System.Delegate.Remove(handler2, d);
            handler1 = System.Threading.Interlocked.CompareExchange<Neodynamic.Windows.ThermalLabelEditor.TextChangedEventHandler>(ref dc, handler3, handler2);
        } while ((object)handler1 != (object)handler2);
    }

    protected void RaiseTextChanged(Neodynamic.Windows.ThermalLabelEditor.TextChangedEventArgs e)
    {
        if (this.dc != null)
        {
            // The sender is the TextItem, not this editor.
            this.dc(this.db, e);
        }
    }


    internal override ElementKind GetElementKind()
    {
        return ElementKind.Text;
    }
}
