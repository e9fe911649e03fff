using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Neodynamic.SDK.Printing;
using UnitUtils = Neodynamic.Windows.ThermalLabelEditor.UnitUtils;

/// <summary>
/// Design-surface element for an ImageItem: the item is drawn by the printing library's renderer
/// at the editor's image-processing DPI, and an item with no image source shows the editor's
/// "no image" caption instead.
/// </summary>
internal sealed class ImageItemView : LabelElement
{
    private SkiaRenderSurface imgView;
    private System.Windows.Controls.TextBlock txtNoImage = new System.Windows.Controls.TextBlock();
    private Grid grdBody = new Grid();
    private Border brdPreview = new Border();
    private ImageItem _image;

    // Caption shown when the item has no source (editor's NoImageFileName).
    internal string labelText = string.Empty;
    // Editor's ImageProcessingDpi: 0 means Auto.
    internal double scaleFactor;
    // Editor's ImageProcessingMonochromeDpi: read only in Auto mode, for monochrome images.
    internal double Dpi;

    public ImageItemView()
    {
        string rItemName = CreateUniqueId();

        imgView = new SkiaRenderSurface();
        imgView.Name = rItemName;

        txtNoImage.TextWrapping = TextWrapping.Wrap;
        txtNoImage.TextAlignment = System.Windows.TextAlignment.Center;
        txtNoImage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        txtNoImage.Foreground = Brushes.Gray;

        grdBody.Children.Add(imgView);
        grdBody.Children.Add(txtNoImage);

        brdPreview.BorderBrush = Brushes.Transparent;
        brdPreview.Child = grdBody;
        brdPreview.Name = rItemName;

        Body = brdPreview;
        this.Children.Add(brdPreview);

        this.Children.Add(Outline);
        this.Children.Add(DataFieldMarker);
        this.Children.Add(LockedMarker);
        this.Children.Add(EditableMarker);
        this.Children.Add(VisibleMarker);
        this.Children.Add(CommentsMarker);
        this.Children.Add(ReadOnlyMarker);
    }

    internal override void SetBodyName(string value)
    {
        this.brdPreview.Name = value;
        this.imgView.Name = value;
    }

    protected internal override Item GetItem()
    {
        return this._image;
    }

    protected internal override void SetItem(Item value)
    {
        this._image = value as ImageItem;
    }

    internal override LabelElement CreateCopy()
    {
        ImageItemView copy = new ImageItemView();
        copy.labelText = this.labelText;
        copy.scaleFactor = this.scaleFactor;
        copy.Dpi = this.Dpi;
        this.CopyStateTo(copy);
        return copy;
    }

    /// <summary>
    /// DPI factor handed to the render surface (the surface multiplies 96 by it). A fixed
    /// processing DPI wins; in Auto mode a monochrome image uses the monochrome DPI when one is
    /// set, and any other image follows the zoom.
    /// </summary>
    private double GetRenderDpiFactor()
    {
        if (this.scaleFactor > 0)
            return this.scaleFactor / 96d;
        if (_image != null && _image.ConvertToMonochrome && this.Dpi > 0)
            return this.Dpi / 96d;
        return GetScaleFactor();
    }

    protected override void RaisePropertyChanged(LabelElement sender, string propertyName)
    {
        base.RaisePropertyChanged(sender, propertyName);

        // A zoom change re-renders the image at the new DPI.
        if (propertyName == "LabelTemplateEditor" && _image != null)
        {
            this.imgView.SetDpi(GetRenderDpiFactor());
            this.imgView.InvalidateVisual();
        }
    }

    protected internal override void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        if (_image == null)
            return;

        _image.UnitType = GetUnit();

        SetRotationAngle(_image.RotationAngle);
        if (GetRotationAngle() != 0)
        {
            // Same layout rule as the other rotated elements: the item's X/Y is the corner of the
            // rotated bounds.
            Rect bounds = RotationMath.GetRotatedBounds(new Rect(_image.X, _image.Y, _image.Width, _image.Height), _image.RotationAngle);
            SetTranslationX(UnitUtils.ToPixels(GetUnit(), _image.X + GetOriginX() + (bounds.Width - _image.Width) / 2));
            SetTranslationY(UnitUtils.ToPixels(GetUnit(), _image.Y + GetOriginY() + (bounds.Height - _image.Height) / 2));
        }
        else
        {
            SetTranslationX(UnitUtils.ToPixels(GetUnit(), _image.X + GetOriginX()));
            SetTranslationY(UnitUtils.ToPixels(GetUnit(), _image.Y + GetOriginY()));
        }

        SetBodyWidth(UnitUtils.ToPixels(GetUnit(), _image.Width));
        SetBodyHeight(UnitUtils.ToPixels(GetUnit(), _image.Height));
        imgView.Width = GetBodyWidth();
        imgView.Height = GetBodyHeight();

        bool hasSource = !string.IsNullOrEmpty(_image.SourceFile) || !string.IsNullOrEmpty(_image.SourceBase64);
        txtNoImage.Text = this.labelText;
        txtNoImage.Visibility = hasSource ? Visibility.Collapsed : Visibility.Visible;
        imgView.Visibility = hasSource ? Visibility.Visible : Visibility.Collapsed;

        if (hasSource)
        {
            // The surface draws a clone, rendered unrotated; the element's own transform turns it.
            imgView.SetItem(_image.Clone());
            imgView.SetDpi(GetRenderDpiFactor());
            imgView.InvalidateVisual();
        }

        // A hidden item or one with no source keeps a visible placeholder background so it can
        // still be selected on the surface.
        brdPreview.Background = (_image.Visible && hasSource) ? Brushes.Transparent : ElementBrushes.CreateBorderBrush(GetBodyWidth(), GetBodyHeight());

        UpdateMarkers();
    }

    protected internal override Item ToItemUnits(UnitType unit, int decimals)
    {
        if (_image == null)
            return null;

        // Works on a clone; the element's own item is left unchanged.
        ImageItem image = _image.Clone() as ImageItem;

        double angle = NormalizeAngle(GetRotationAngle());
        image.RotationAngle = (int)angle;

        if (image.RotationAngle != 0)
        {
            Rect bounds = RotationMath.GetRotatedBounds(new Rect(GetTranslationX(), GetTranslationY(), GetBodyWidth(), GetBodyHeight()), image.RotationAngle);
            image.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(bounds.X, unit) - GetOriginX(), decimals);
            image.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(bounds.Y, unit) - GetOriginY(), decimals);
        }
        else
        {
            image.X = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationX(), unit) - GetOriginX(), decimals);
            image.Y = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetTranslationY(), unit) - GetOriginY(), decimals);
        }

        image.Width = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyWidth(), unit), decimals);
        image.Height = DoubleExtensions.RoundToDecimals(UnitUtils.PixelsToUnit(GetBodyHeight(), unit), decimals);
        image.UnitType = unit;

        return image;
    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.Image;
    }
}
