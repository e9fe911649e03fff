/*
 * Shows a barcode item on the label design surface and keeps it in sync with the element's
 * position, size and rotation. The item held in _barcode is the model. UpdateTooltipText pushes it
 * to the view by rendering a clone into imgBarcode and placing the element. RaisePropertyChanged
 * and ToItemUnits pull the element's pixel translation, size and snapped angle back into item
 * units. Both paths snap rotation to multiples of 90 degrees, and X/Y lose the origin on the way
 * into the item and regain it on the way out, so the two directions must stay inverse to each
 * other.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Neodynamic.SDK.Printing;
using UnitUtils = Neodynamic.Windows.ThermalLabelEditor.UnitUtils;

internal sealed class BarcodeDesignElement : LabelElement
{

    /// <summary>
    /// Draws the rendered barcode; it is wrapped by brdPreview, which becomes the element's Body.
    /// </summary>
    private SkiaRenderSurface imgBarcode;
    private BarcodeItem _barcode;
    /// <summary>
    /// Border around the surface; its Background is set to a brush from ElementBrushes when the
    /// barcode would otherwise be white with no visible border.
    /// </summary>
    private Border brdPreview = new Border();

    public BarcodeDesignElement()
    {
        // Each new element gets a fresh id, used as the name of both the border and the surface,
        // so a copy never shares a name with its source.
        string rItemName = CreateUniqueId();
        
        imgBarcode = new SkiaRenderSurface();
        imgBarcode.Name = rItemName;

        brdPreview.BorderBrush = System.Windows.Media.Brushes.Transparent;
        brdPreview.Child = imgBarcode;

        brdPreview.Name = rItemName;

        Body = brdPreview;

        // The body goes in first, so the outline and markers added below follow it in the child
        // order, which in a WPF panel draws them over the barcode by default.
        this.Children.Add(brdPreview);

        // Nearest-neighbor scaling keeps bar edges sharp when the bitmap is stretched, instead of
        // blurring them.
        RenderOptions.SetBitmapScalingMode(imgBarcode, System.Windows.Media.BitmapScalingMode.NearestNeighbor);            

        //add adorners
        this.Children.Add(Outline);
        this.Children.Add(DataFieldMarker);
        this.Children.Add(LockedMarker);
        this.Children.Add(EditableMarker);
        this.Children.Add(ExpressionMarker);
        this.Children.Add(VisibleMarker);
        this.Children.Add(CommentsMarker);
        this.Children.Add(ReadOnlyMarker);
        this.Children.Add(ResidentMarker);
        this.Children.Add(ResidentErrorMarker);
    }


    internal override string GetBodyName()
    {
        return base.GetBodyName();
    }

    /// <summary>
    /// Keeps the border and the surface under the same name; GetBodyName reads it back through the
    /// base class.
    /// </summary>
    internal override void SetBodyName(string value)
    {
        this.brdPreview.Name = value;
        this.imgBarcode.Name = brdPreview.Name;
    }
   

    /// <summary>
    /// Reacts only to changes raised by a barcode element, and only while an item is attached. One
    /// property name refreshes the surface's DPI from the scale factor. Two other names mean a
    /// rotation: they write the snapped angle, position and size back into the item before
    /// RefreshDetails.
    /// </summary>
    protected override void RaisePropertyChanged(LabelElement updatedFrom, string propName)
    {
        base.RaisePropertyChanged(updatedFrom, propName);

        if ((updatedFrom is BarcodeDesignElement) == false)
            return;

        if (_barcode != null)
        {
            if (propName == EmbeddedStringLoader.GetString(381639035))
            {
                this.imgBarcode.SetDpi(GetScaleFactor());
                this.imgBarcode.InvalidateVisual();
            }

            bool isBarcodeRotated = false;

            if (propName == EmbeddedStringLoader.GetString(381639024) || propName == EmbeddedStringLoader.GetString(381639008))
            {
                isBarcodeRotated = true;
            }

            if (isBarcodeRotated)
            {
                // Angles that are not multiples of 90 are snapped to a quarter turn. For example,
                // 100 becomes 90, 200 becomes 180 and 300 becomes 270, while 30, 45 and 330 become
                // 0, since each bucket excludes its lower edge.
                double ang = NormalizeAngle(GetRotationAngle());

                //NOTE: barcode images are internally rotated in steps of 90 degrees, so if angle is not a factor 
                //of 90 better round the angle to nearest factor 90 to prevent deformed barcode image
                if (ang % 90 != 0)
                {
                    if (ang > 45 && ang <= 135)
                    {
                        //render image at 90
                        ang = 90;
                    }
                    else if (ang > 135 && ang <= 225)
                    {
                        //render image at 180
                        ang = 180;
                    }
                    else if (ang > 225 && ang <= 315)
                    {
                        //render image at 270
                        ang = 270;
                    }
                    else
                    {
                        //render image at 0
                        ang = 0;
                    }
                }

                // The element's own angle is set to the snapped value too, so the view and the
                // item agree.
                SetRotationAngle(ang);
                _barcode.RotationAngle = (int)ang;

                // At a quarter turn the item's top-left comes from the rotated bounds of the
                // element's rectangle, converted to item units and made relative to the origin; at
                // 0 or 180 the translation is used directly.
                if (ang == 90 || ang == 270)
                {
                    //swap width & height
                    Rect br = RotationMath.GetRotatedBounds(new Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()), ang);

                    //reposition upper/left point
                    _barcode.X = UnitUtils.PixelsToUnit(br.X, GetUnit()) - GetOriginX();
                    _barcode.Y = UnitUtils.PixelsToUnit(br.Y, GetUnit()) - GetOriginY();
                }
                else
                {
                    _barcode.X = UnitUtils.PixelsToUnit(GetTranslationX(), GetUnit()) - GetOriginX();
                    _barcode.Y = UnitUtils.PixelsToUnit(GetTranslationY(), GetUnit()) - GetOriginY();
                }

                // Width and height come from the unrotated body size, whatever the angle.
                _barcode.Width = UnitUtils.PixelsToUnit(GetBodyWidth(), GetUnit());
                _barcode.Height = UnitUtils.PixelsToUnit(GetBodyHeight(), GetUnit());

                RefreshDetails();
            }
        }

    }

    /// <summary>
    /// The copy is built by the constructor, so it gets its own unique name, and CopyStateTo then
    /// fills in the rest of the state.
    /// </summary>
    internal override LabelElement CreateCopy()
    {
        BarcodeDesignElement riErc = new BarcodeDesignElement();
        this.CopyStateTo(riErc);
        return riErc;
    }


    protected internal override Neodynamic.SDK.Printing.Item GetItem()
    {
        return this._barcode;
    }


    /// <summary>
    /// A value that is not a BarcodeItem leaves _barcode null, after which the barcode-specific
    /// work in the other methods is skipped.
    /// </summary>
    protected internal override void SetItem(Neodynamic.SDK.Printing.Item value)
    {
        this._barcode = value as Neodynamic.SDK.Printing.BarcodeItem;
    }

    /// <summary>
    /// True only when an item is attached and its DataField is non-empty.
    /// </summary>
    internal bool HasDataField()
    {
        if (_barcode != null)
        {
            return !String.IsNullOrEmpty(_barcode.DataField);
        }

        return false;
    }

    /// <summary>
    /// Just try to render the code on a surface. Exception may be thrown if code is invalid/malformed
    /// </summary>
    /// <param name="forItem">Barcode Item</param>
    /// <returns></returns>
    private static bool CouldRenderCode(BarcodeItem forItem)
    {
        try
        {
            
            // Works on a clone, so the test render never changes the caller's item.
            var item = (BarcodeItem)forItem.Clone();

            //try to render on the temporal non valid code just to be sure given Symbology, Mask, CounterStep, DataField and Code are properly set 
            item.ErrorBehavior = BarcodeErrorBehavior.NoReasonDesc;
            // Rotation 0 and 96 DPI make the test surface size follow the item's width and height
            // in pixels.
            item.RotationAngle = 0;
            item.Dpi = 96;

            // Sizes are rounded up and kept at 1 pixel or more, so a zero or fractional size still
            // produces a surface; for example, 0.4 pixels becomes 1.
            var w = System.Math.Max(1, (int)System.Math.Ceiling(UnitUtils.ToPixels(item.UnitType, item.Width)));
            var h = System.Math.Max(1, (int)System.Math.Ceiling(UnitUtils.ToPixels(item.UnitType, item.Height)));

            using (var surface = SkiaSharp.SKSurface.Create(new SkiaSharp.SKImageInfo(w, h)))
            {
                Neodynamic.SDK.Printing.ItemRenderer.DrawOnCanvas(item, surface.Canvas);
            }

            return true;
        }
        catch
        {
            // Any exception from cloning, sizing or drawing counts as a code that cannot be
            // rendered.
            return false;
        }
    }

    /// <summary>
    /// Renders the preview and places the element from the item. Properties that could make
    /// rendering fail are overwritten for the render and put back at the end, so the stored item
    /// keeps the user's values while the preview shows some code.
    /// </summary>
    protected internal override void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        if (_barcode != null)
        {
            // The item takes the element's current unit before any sizes are read, so the pixel
            // conversions below use matching units.
            _barcode.UnitType = GetUnit();                

            //store original properties that we are going to modify
            var ebh = _barcode.ErrorBehavior; var df = _barcode.DataField; var msk = _barcode.Mask; 
            var cs = _barcode.CounterStep; var barcode = _barcode.Code; var sizing = _barcode.Sizing;

            // Computed before those fields are cleared: a data field, mask or counter step means
            // the stored code may not be valid for the symbology on its own.
            var mayCodeCauseErrors = (!string.IsNullOrEmpty(df) || !string.IsNullOrEmpty(_barcode.Mask) || _barcode.CounterStep != 0);

            //modify to render a generic code without exceptions when code is not provided
            _barcode.ErrorBehavior = BarcodeErrorBehavior.NoReasonDesc;
            _barcode.DataField = string.Empty;
            _barcode.Mask = string.Empty;
            _barcode.CounterStep = 0;

            //render a sample code if original code is not set
            if (String.IsNullOrEmpty(barcode))
                _barcode.Code = Neodynamic.SDK.Printing.BarcodeItemUtils.GenerateSampleCode(_barcode.Symbology); //NOTE: this wont throw any errors due property ErrorBehavior is set to NoReasonDesc.

            // Only Fit sizing is tested. If the code fails, a sample code for the symbology is
            // tried; if that also fails, the render falls back to FixedAsConfigured sizing.
            if (mayCodeCauseErrors && sizing == BarcodeSizing.Fit && !CouldRenderCode(_barcode))
            {
                _barcode.Code = Neodynamic.SDK.Printing.BarcodeItemUtils.GenerateSampleCode(_barcode.Symbology);

                //if could not render then just render using FixedAsConfigured
                if (!CouldRenderCode(_barcode))
                {
                    _barcode.Sizing = BarcodeSizing.FixedAsConfigured;
                }
            }

            // Runs after the test, so an empty original code is shown as a sample whether or not
            // the Fit branch replaced it.
            if (String.IsNullOrEmpty(barcode))
            {
                _barcode.Code = Neodynamic.SDK.Printing.BarcodeItemUtils.GenerateSampleCode(_barcode.Symbology);
            }

            if (_barcode.Sizing == BarcodeSizing.AutoSize)
            {
                //auto resize according to contents & symbology                    
                _barcode.GetAutoSize(96, true);

                // GetOrderIndex is used as the number of decimals. Any rounding that lowers width
                // or height is bumped up one step, so the size never ends below the auto size.
                // With 2 decimals, 1.234 rounds to 1.23 and becomes 1.24, while 1.235 rounds up to
                // 1.24 and stays there.
                if (GetOrderIndex() > -1)
                {
                    //let's round the position & size for the required precission
                    _barcode.X = System.Math.Round(_barcode.X, GetOrderIndex(), MidpointRounding.AwayFromZero);
                    _barcode.Y = System.Math.Round(_barcode.Y, GetOrderIndex(), MidpointRounding.AwayFromZero);

                    var w = System.Math.Round(_barcode.Width, GetOrderIndex(), MidpointRounding.AwayFromZero);
                    if ((_barcode.Width - w) > 0)
                        w += 1 / (System.Math.Pow(10, GetOrderIndex()));
                    _barcode.Width = w;

                    var h = System.Math.Round(_barcode.Height, GetOrderIndex(), MidpointRounding.AwayFromZero);
                    if ((_barcode.Height - h) > 0)
                        h += 1 / (System.Math.Pow(10, GetOrderIndex()));
                    _barcode.Height = h;
                }

                // Raised through the base implementation, so this class's own DPI and rotation
                // handling is not run for it.
                base.RaisePropertyChanged(this, EmbeddedStringLoader.GetString(381639063));

            }


            imgBarcode.Width = UnitUtils.ToPixels(GetUnit(), _barcode.Width);
            imgBarcode.Height = UnitUtils.ToPixels(GetUnit(), _barcode.Height);

            // The surface gets a clone taken while the temporary values are in place, so restoring
            // them afterwards does not change what is drawn.
            imgBarcode.SetItem(_barcode.Clone());
            imgBarcode.SetDpi(GetScaleFactor());

            imgBarcode.InvalidateVisual();

            //restore original props 
            _barcode.ErrorBehavior = ebh; _barcode.Code = barcode; _barcode.DataField = df; _barcode.Mask = msk; 
            _barcode.CounterStep = cs; _barcode.Sizing = sizing;
        }

        // Outside the null check this reads imgBarcode, and below it reads _barcode only when it is set.
        this.Width = this.Body.Width = imgBarcode.Width;
        this.Height = this.Body.Height = imgBarcode.Height;

        if (_barcode == null)
        {
            this.UpdateMarkers();
            return;
        }

        //set the angle for image
        this.Rotation.Angle = _barcode.RotationAngle;

        // For a rotated item the stored X/Y is the corner of its rotated bounds, so the
        // translation adds half the difference between those bounds and the item size. If a 2×1
        // item's rotated bounds are 1×2, X moves by -0.5 and Y by +0.5 before conversion to
        // pixels.
        if (_barcode.RotationAngle != 0)
        {
            Rect rubber = RotationMath.GetRotatedBounds(new Rect(_barcode.X, _barcode.Y, _barcode.Width, _barcode.Height), _barcode.RotationAngle);

            this.Translation.X = UnitUtils.ToPixels(GetUnit(), _barcode.X + GetOriginX() + (rubber.Width - _barcode.Width) / 2);
            this.Translation.Y = UnitUtils.ToPixels(GetUnit(), _barcode.Y + GetOriginY() + (rubber.Height - _barcode.Height) / 2);               
        }
        else
        {
            this.Translation.X = UnitUtils.ToPixels(GetUnit(), _barcode.X + GetOriginX());
            this.Translation.Y = UnitUtils.ToPixels(GetUnit(), _barcode.Y + GetOriginY());
        }

        // Only a white barcode with a white or zero-thickness border gets a Background from
        // ElementBrushes sized to the element; in other cases the Background is left as it is.
        if (_barcode.BackColor == Neodynamic.SDK.Printing.Color.White)
        {
            if (_barcode.BorderColor == Neodynamic.SDK.Printing.Color.White ||
                (_barcode.BorderThickness.Bottom == 0 && _barcode.BorderThickness.Left == 0 && _barcode.BorderThickness.Right == 0 && _barcode.BorderThickness.Top == 0))
            {
                brdPreview.Background = ElementBrushes.CreateBorderBrush(this.Width, this.Height);
            }
        }

        this.UpdateMarkers();
    }

    /// <summary>
    /// Builds a clone of the item in newUnitType from the element's current geometry, rounding
    /// position and size to calcDecimals. It snaps the angle like RaisePropertyChanged and also
    /// sets that angle on the element itself, but leaves _barcode untouched. Returns null when no
    /// item is attached.
    /// </summary>
    protected internal override Item ToItemUnits(UnitType newUnitType, int calcDecimals)
    {
        if (_barcode != null)
        {
            var clonedBarcode = _barcode.Clone() as BarcodeItem;

            double ang = NormalizeAngle(GetRotationAngle());

            if (ang % 90 != 0)
            {
                if (ang > 45 && ang <= 135)
                {
                    ang = 90;
                }
                else if (ang > 135 && ang <= 225)
                {
                    ang = 180;
                }
                else if (ang > 225 && ang <= 315)
                {
                    ang = 270;
                }
                else
                {
                    ang = 0;
                }
            }

            SetRotationAngle(ang);
            clonedBarcode.RotationAngle = (int)ang;

            if (ang == 90 || ang == 270)
            {
                //swap width & height
                Rect br = RotationMath.GetRotatedBounds(new Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()), ang);

                //reposition upper/left point
                clonedBarcode.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(br.X, newUnitType) - GetOriginX(), calcDecimals);
                clonedBarcode.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(br.Y, newUnitType) - GetOriginY(), calcDecimals);
            }
            else
            {
                clonedBarcode.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationX(), newUnitType) - GetOriginX(), calcDecimals);
                clonedBarcode.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationY(), newUnitType) - GetOriginY(), calcDecimals);
            }

            clonedBarcode.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyWidth(), newUnitType), calcDecimals);
            clonedBarcode.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyHeight(), newUnitType), calcDecimals);

            return clonedBarcode;
        }

        return null;
    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.Barcode;
    }

}
