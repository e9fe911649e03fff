namespace Neodynamic.SDK.Barcode {
/// <summary>
/// The settings of BarcodeProfessional (and of BarcodeRenderer) that the rest of RenderOptions has no
/// field for: the requested size and margins, the border, the bar colour, the quiet-zone width and
/// text placement and device-pixel snapping. None of them changes the encoded bars, so, like the
/// other visual setters, they leave the enabled flag alone.
/// </summary>
internal sealed partial class RenderOptions
{
    private double width;
    private double height;
    private double topMargin;
    private double bottomMargin;
    private double borderWidth;
    private double borderRadius;
    private global::System.Drawing.Color barColor = global::System.Drawing.Color.Black;
    private double quietZoneWidth;
    private bool useQuietZoneForText;
    private bool snapsToDevicePixels;

    public double GetWidth()
    {
        return this.width;
    }

    public void SetWidth(double value)
    {
        this.width = value;
    }

    public double GetHeight()
    {
        return this.height;
    }

    public void SetHeight(double value)
    {
        this.height = value;
    }

    public double GetTopMargin()
    {
        return this.topMargin;
    }

    public void SetTopMargin(double value)
    {
        this.topMargin = value;
    }

    public double GetBottomMargin()
    {
        return this.bottomMargin;
    }

    public void SetBottomMargin(double value)
    {
        this.bottomMargin = value;
    }

    public double GetBorderWidth()
    {
        return this.borderWidth;
    }

    public void SetBorderWidth(double value)
    {
        this.borderWidth = value;
    }

    public double GetBorderRadius()
    {
        return this.borderRadius;
    }

    public void SetBorderRadius(double value)
    {
        this.borderRadius = value;
    }

    public global::System.Drawing.Color GetBarColor()
    {
        return this.barColor;
    }

    public void SetBarColor(global::System.Drawing.Color value)
    {
        this.barColor = value;
    }

    public double GetQuietZoneWidth()
    {
        return this.quietZoneWidth;
    }

    public void SetQuietZoneWidth(double value)
    {
        this.quietZoneWidth = value;
    }

    public bool GetUseQuietZoneForText()
    {
        return this.useQuietZoneForText;
    }

    public void SetUseQuietZoneForText(bool value)
    {
        this.useQuietZoneForText = value;
    }

    public bool GetSnapsToDevicePixels()
    {
        return this.snapsToDevicePixels;
    }

    public void SetSnapsToDevicePixels(bool value)
    {
        this.snapsToDevicePixels = value;
    }

}
}
