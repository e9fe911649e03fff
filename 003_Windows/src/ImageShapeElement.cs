/*
 * Puts either a vector shape or a bitmap inside a Border that serves as the label element's body.
 * The setters for geometry data, image path and fill color each store their value and call
 * UpdateImage. UpdateImage prefers parseable geometry data, falls back to an existing image file,
 * and otherwise leaves drawing to UpdateTooltipText. The parsed geometry or loaded image is
 * cached, so Resize can redraw without parsing or reading the file again. For an RFID tag item,
 * UpdateTooltipText also positions the element and can draw a placeholder shape.
 */
#pragma warning disable CS0618
#pragma warning disable CS0612

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Neodynamic.Windows.ThermalLabelEditor;

/// <summary>
/// Label element showing a vector shape or an image file
/// </summary>
internal sealed class ImageShapeElement : LabelElement
{
    /// <summary>
    /// This is the element's body: its Child holds the shape, or its Background holds the image
    /// brush.
    /// </summary>
    private Border _border;
    private BitmapImage _image;
    /// <summary>
    /// Holds the cached result of the last parse or load. Resize tries _geometry first, then
    /// _image.
    /// </summary>
    private Geometry _geometry;
    private Path _shape = new Path();
    private string _filename = string.Empty;
    private string _data = string.Empty;
    private Color _color = Colors.Black;

    /// <summary>
    /// Constructor
    /// </summary>
    public ImageShapeElement() : base()
    {
        var i = this.CreateUniqueId();

        this._border = new Border();
        this._border.Name = i;
        this.Body = this._border;
        base.Children.Add(this._border);

        _border.Background = Brushes.Transparent;
        _border.BorderThickness = new Thickness(1);
        _border.BorderBrush = Brushes.Silver;

        // The shape ignores hit testing, so mouse input reaches the border beneath it.
        this._shape.IsHitTestVisible = false;

        // The markers are added after the body, so they follow it in Children.
        base.Children.Add(this.DataFieldMarker);
        base.Children.Add(this.LockedMarker);
        base.Children.Add(this.EditableMarker);
        base.Children.Add(this.ExpressionMarker);
        base.Children.Add(this.VisibleMarker);
        base.Children.Add(this.CommentsMarker);
        base.Children.Add(this.ReadOnlyMarker);

    }

    override protected void RaisePropertyChanged(LabelElement element, string propertyName)
    {
        base.RaisePropertyChanged(element, propertyName);
    }

    internal override bool CanContainChildren()
    {
        return true;
    }

    internal string GetImagePath()
    {
        return _filename;
    }

    internal void SetImagePath(string value)
    {
        _filename = value;
        UpdateImage();
    }

    internal string GetGeometryData()
    {
        return _data;
    }

    internal void SetGeometryData(string value)
    {
        _data = value;
        UpdateImage();
    }

    internal Color GetFillColor()
    {
        return _color;
    }

    internal void SetFillColor(Color value)
    {
        _color = value;
        UpdateImage();
    }

    //fill with the shape data, or else with the image file pointed by _filename field
    private void UpdateImage()
    {
        // Geometry data wins over the image path, so with both set only the shape is shown. A
        // parse exception clears the cached geometry and falls through to the file check.
        if (!string.IsNullOrWhiteSpace(_data))
        {
            try
            {
                var geometry = Geometry.Parse(_data);
                if (geometry.CanFreeze)
                    geometry.Freeze();
                _geometry = geometry;
                _image = null;
                DataToShape(geometry, _color);
                return;
            }
            catch
            {
                _geometry = null;
            }
        }

        if (!string.IsNullOrEmpty(_filename) && System.IO.File.Exists(_filename))
        {
            var image = new BitmapImage();
            image.BeginInit();
            // GetFullPath turns a relative path into an absolute one against the current
            // directory, because the Uri constructor rejects relative path strings.
            image.UriSource = new Uri(System.IO.Path.GetFullPath(_filename));
            image.EndInit();
            image.Freeze();

            _geometry = null;
            _image = image;
            FillWithImage(image);

            // The body takes the bitmap's pixel size; for example, a 200 by 80 pixel file gives a
            // 200 by 80 body.
            this.SetBodyWidth(image.PixelWidth);
            this.SetBodyHeight(image.PixelHeight);
            return;
        }

        // This point is reached when the data is blank or unparseable and the file is absent.
        // UpdateTooltipText may then draw the placeholder.
        _geometry = null;

        this.UpdateTooltipText();
    }

    void FillWithImage(BitmapImage brushImage)
    {
        // Removing the shape lets the image brush on the background show through.
        this._border.Child = null;

        var myBrush = new ImageBrush(brushImage);
        myBrush.AlignmentY = AlignmentY.Center;
        myBrush.AlignmentX = AlignmentX.Center;
        // Uniform keeps the picture's aspect ratio, and the alignments centre it inside the
        // border.
        myBrush.Stretch = Stretch.Uniform;
        myBrush.TileMode = TileMode.None;

        myBrush.Freeze();

        _border.Background = myBrush;
        _border.BorderThickness = new Thickness(0);
    }

    void DataToShape(Geometry geometry, Color color)
    {
        this._shape.Data = geometry;

        // The brush is frozen, so a later color change builds a new brush instead of editing this
        // one.
        var _ = new SolidColorBrush(color);
        if (_.CanFreeze)
            _.Freeze();

        this._shape.Fill = _;
        this._shape.Stretch = Stretch.Uniform;

        this._border.Background = Brushes.Transparent;

        this._border.BorderThickness = new Thickness(0);

        this._border.Child = this._shape;
    }

    /// <summary>
    /// Sets a square newSize by newSize body and redraws from the cached geometry or image.
    /// </summary>
    internal void Resize(double newSize)
    {
        this.SetBodyWidth(newSize);
        this.SetBodyHeight(newSize);

        if (_geometry != null)
            DataToShape(_geometry, _color);
        else if (_image != null)
            FillWithImage(_image);
    }

    internal override LabelElement CreateCopy()
    {
        var newInstance = new ImageShapeElement();

        // The fill color is copied before the geometry data, so the shape parsed in
        // SetGeometryData uses the copied color. Each setter reruns UpdateImage.
        base.CopyStateTo(newInstance);

        newInstance.SetFillColor(GetFillColor());
        newInstance.SetGeometryData(GetGeometryData());
        newInstance.SetImagePath(GetImagePath());

        return newInstance;
    }

    override protected internal void UpdateTooltipText()
    {
        base.UpdateTooltipText();

        Neodynamic.SDK.Printing.RFIDTagItem rfidItem = this.GetItem() as Neodynamic.SDK.Printing.RFIDTagItem;

        if (rfidItem != null)
        {
            // The item's position plus the origin, both in the element's unit, is converted to
            // pixels for the translation.
            this.SetTranslationX(UnitUtils.ToPixels(this.GetUnit(), rfidItem.X + this.GetOriginX()));
            this.SetTranslationY(UnitUtils.ToPixels(this.GetUnit(), rfidItem.Y + this.GetOriginY()));

            // With no usable data and no existing file, the body falls back to 100 by 100.
            if (string.IsNullOrWhiteSpace(_data) && (string.IsNullOrEmpty(_filename) || !System.IO.File.Exists(_filename)))
            {
                this.SetBodyWidth(100);
                this.SetBodyHeight(100);
            }

            // The placeholder is used only when both the data and the image path are empty. A path
            // to a missing file gets the 100 by 100 body but no shape.
            bool usePlaceholder = string.IsNullOrWhiteSpace(_data) && string.IsNullOrEmpty(GetImagePath());
            if (!string.IsNullOrWhiteSpace(_data) || usePlaceholder)
                try
                {
                    var geometry = Geometry.Parse(usePlaceholder ? Neodynamic.SDK.Printing.ImageSourceTypes.PLACEHOLDER_IMAGE : _data);
                    if (geometry.CanFreeze)
                        geometry.Freeze();

                    this._geometry = geometry;
                    DataToShape(geometry, _color);
                }
                catch
                {
                    // A failed parse leaves the previous shape on the border and only clears the
                    // cache.
                    this._geometry = null;
                }

            this.UpdateMarkers();
        }
    }

    protected internal override Neodynamic.SDK.Printing.Item ToItemUnits(Neodynamic.SDK.Printing.UnitType unit, int dpi)
    {
        // Only RFID tag items are converted; a missing or different item returns null. The
        // returned item has X and Y reset to 0.
        if (this.GetItem() == null || !(this.GetItem() is Neodynamic.SDK.Printing.RFIDTagItem))
            return null;

        var tagItem = this.GetItem().Clone() as Neodynamic.SDK.Printing.RFIDTagItem;
        tagItem.X = 0;
        tagItem.Y = 0;
        return tagItem;
    }

    internal override ElementKind GetElementKind()
    {
        return ElementKind.RFIDTag;
    }
}
