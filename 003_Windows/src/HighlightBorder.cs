/*
 * Draws a semi-transparent light-blue box with a one-pixel opaque light-blue border. It starts
 * collapsed and snaps to device pixels without anti-aliasing, so its edges stay crisp.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

internal sealed class HighlightBorder : Border
{
    public HighlightBorder()
    {
        SnapsToDevicePixels = true;
        RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
        Visibility = Visibility.Collapsed;

        Background = new SolidColorBrush(Color.FromArgb(128, 153, 204, 255));
        // Freezing makes each brush read-only, so WPF does not have to track changes to it.
        if (Background.CanFreeze)
        {
            Background.Freeze();
        }

        BorderThickness = new Thickness(1);
        BorderBrush = new SolidColorBrush(Color.FromArgb(255, 153, 204, 255));
        if (BorderBrush.CanFreeze)
        {
            BorderBrush.Freeze();
        }
    }
}
