/*
 * Decodes the data-bound icon image from a Base64 string for the shared icon canvas and, when the
 * override string is blank, gives its tooltip a pale blue background, a deeper blue shadow and a
 * black border.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;

using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

/// <summary>
/// Used for creating the icon for the data-bound layout elements
/// </summary>
internal sealed class DataBoundIconCanvas : IconCanvasBase
{
    /// <summary>
    /// The base constructor calls this before the body below runs, so it may read only static data,
    /// as it does here; malformed Base64 text throws FormatException.
    /// </summary>
    protected override byte[] GetImageBytes()
    {
        return Convert.FromBase64String(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconDataBound);
    }

    public DataBoundIconCanvas() : base(0)
    {
        if (string.IsNullOrWhiteSpace(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconDataBoundOverride))
        {
            SolidColorBrush backBrush = new SolidColorBrush(Color.FromArgb(255, 226, 241, 255));
            backBrush.Freeze();

            SolidColorBrush onlyShadowBrush = new SolidColorBrush(Color.FromArgb(255, 168, 216, 255));
            onlyShadowBrush.Freeze();

            SolidColorBrush borderBrush = Brushes.Black;

            GetToolTip().SetAllBrushes(backBrush, onlyShadowBrush, borderBrush);
        }
    }
}
