/*
 * Draws a 12 by 12 icon on a canvas from bytes that each subclass supplies, and attaches a
 * brush-styled tooltip to it. Subclasses can restyle that tooltip through GetToolTip once the base
 * constructor has returned, as their constructor bodies do.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;

using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

/// <summary>
/// Used as a base class for the icon canvases that show an image with a tooltip
/// </summary>
internal abstract class IconCanvasBase : Canvas
{        
    protected internal BrushToolTip ToolTipContent; 

    protected abstract byte[] GetImageBytes();
    protected internal System.Windows.Controls.Image IconImage = new System.Windows.Controls.Image();

    internal virtual BrushToolTip GetToolTip()
    {
        return ToolTipContent;
    }

    public IconCanvasBase(double elementAngle = 0)
    {
        MemoryStream s = new MemoryStream(GetImageBytes());

        BitmapImage b = new BitmapImage();
        b.BeginInit();
        b.StreamSource = s;
        b.EndInit();
        // Freezing makes the bitmap immutable, so it can be shared across threads and needs no
        // change tracking.
        b.Freeze();

        IconImage.Source = b;
        IconImage.Width = 12;
        IconImage.Height = 12;
        IconImage.Stretch = Stretch.None;
        // Stretch.None, nearest-neighbor scaling, aliased edges and pixel snapping together keep
        // the small icon from being resampled or blurred.
        RenderOptions.SetBitmapScalingMode(IconImage, BitmapScalingMode.NearestNeighbor);
        RenderOptions.SetEdgeMode(IconImage, EdgeMode.Aliased);
        IconImage.UseLayoutRounding = true;
        IconImage.SnapsToDevicePixels = true;

        Children.Add(IconImage);

        ToolTipContent = new BrushToolTip(elementAngle);
        IconImage.ToolTip = ToolTipContent;

        ToolTipService.SetInitialShowDelay(IconImage, 0);
        // A zero delay and a show duration of 900000 ms (fifteen minutes) make the tooltip appear
        // at once and stay up while the icon is hovered.
        ToolTipService.SetShowDuration(IconImage, 900000);
        
    }

    public virtual void ApplyName(string name)
    {
        Name = name;
        IconImage.Name = name;
    }

    internal double GetIconOpacity()
    {
        return IconImage.Opacity;
    }
    internal void SetIconOpacity(double value)
    {
        IconImage.Opacity = value;
    }
}
