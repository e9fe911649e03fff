/*
 * Converts between the SDK's two-tone colors and WPF colors and brushes, and builds a tiled
 * diagonal-line brush. SDK colors map to black or transparent, and WPF colors map back to white or
 * black, so any round trip collapses to those two values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

internal sealed class BrushFactory
{
    /// <summary>
    /// Only Black maps to an opaque color; every other SDK color becomes transparent.
    /// </summary>
    internal static System.Windows.Media.Color ToMediaColor(Neodynamic.SDK.Printing.Color fromColor)
    {
        switch (fromColor)
        {
            case Neodynamic.SDK.Printing.Color.Black:
                return System.Windows.Media.Colors.Black;

            default:
                return System.Windows.Media.Colors.Transparent;
        }
    }

    internal static Neodynamic.SDK.Printing.Color ToSdkColor(System.Windows.Media.Color fromColor)
    {
        // White and any fully transparent color give White; every other color, gray included,
        // gives Black.
        if (fromColor == System.Windows.Media.Colors.White || fromColor.A == 0)
            return Neodynamic.SDK.Printing.Color.White;
        else
            return Neodynamic.SDK.Printing.Color.Black;
    }

    /// <summary>
    /// Brushes other than a solid color brush, such as gradients, are treated as White.
    /// </summary>
    internal static Neodynamic.SDK.Printing.Color ToSdkColorFromBrush(Brush fromBrush)
    {
        if (fromBrush is System.Windows.Media.SolidColorBrush)
        {
            return ToSdkColor(((SolidColorBrush)fromBrush).Color);
        }
        return Neodynamic.SDK.Printing.Color.White;
    }

    internal static Brush CreateFrozenBrush(Neodynamic.SDK.Printing.Color fromColor)
    {
        return CreateFrozenBrush(ToMediaColor(fromColor));
    }

    internal static Brush ToOpaqueBrush(Neodynamic.SDK.Printing.Color fromColor)
    {
        System.Windows.Media.Color mc = ToMediaColor(fromColor);
        
        // Swaps transparent for white, so the brush paints something visible.
        if (mc == System.Windows.Media.Colors.Transparent)
            mc = System.Windows.Media.Colors.White;

        return CreateFrozenBrush(mc);
    }

    internal static Brush CreateFrozenBrush(System.Windows.Media.Color fromColor)
    {
        var sb = new SolidColorBrush(fromColor);
        // Frozen brushes are read-only and can be shared across threads; a brush that cannot
        // freeze is returned unfrozen.
        if (sb.CanFreeze)
            sb.Freeze();
        return sb;
    }

    internal static System.Windows.Media.Color ScaleColor(System.Windows.Media.Color origColor, float mCI)
    {
        // Multiplies each color channel by the factor and keeps alpha: R 200 with factor 0.5
        // becomes 100.
        return System.Windows.Media.Color.FromArgb(origColor.A, (byte)(origColor.R * mCI), (byte)(origColor.G * mCI), (byte)(origColor.B * mCI));
    }
}


internal sealed class HatchBrushFactory
{
    public static Brush CreateHatchBrush()
    {
        System.Windows.Media.Color c2Draw = System.Windows.Media.Colors.Gray;
        DrawingBrush db = new DrawingBrush();
        var dashingGeometry = new System.Windows.Media.GeometryGroup();
        dashingGeometry.Children.Add(new LineGeometry(new System.Windows.Point(0, 0), new System.Windows.Point((10), 0)));

        var p = new System.Windows.Media.Pen();
        p.Brush = new System.Windows.Media.SolidColorBrush(c2Draw);
        p.Thickness = 1;
        p.StartLineCap = System.Windows.Media.PenLineCap.Square;
        p.EndLineCap = System.Windows.Media.PenLineCap.Square;
        System.Windows.Media.GeometryDrawing gd = new System.Windows.Media.GeometryDrawing(null, p, dashingGeometry);
        db.Drawing = gd;
        db.Viewbox = new Rect(0, 0, 10, 10);
        db.ViewboxUnits = System.Windows.Media.BrushMappingMode.Absolute; 
        db.Viewport = new Rect(0, 0, 10, 10);
        db.ViewportUnits = System.Windows.Media.BrushMappingMode.Absolute;
        db.TileMode = System.Windows.Media.TileMode.Tile;
        db.Stretch = System.Windows.Media.Stretch.UniformToFill;
        db.Transform = new System.Windows.Media.RotateTransform(45);

        return db;
    }
}
