/*
 * Decodes the locked icon image from a Base64 string for the shared icon canvas and, when the
 * override string is blank, gives its tooltip a peach background, an orange shadow and a black
 * border.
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
/// Used for creating the icon for the locked layout elements
/// </summary>
internal sealed class LockedIconCanvas : IconCanvasBase
{
    /// <summary>
    /// The base constructor calls this before the body below runs. A null string throws
    /// ArgumentNullException, and malformed text throws FormatException.
    /// </summary>
    protected override byte[] GetImageBytes()
    {
        return Convert.FromBase64String(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconLocked);
    }

    public LockedIconCanvas() : base(0)
    {
        if (string.IsNullOrWhiteSpace(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconLockedOverride))
        {
            SolidColorBrush backBrush = new SolidColorBrush(Color.FromArgb(255, 253, 219, 181));
            backBrush.Freeze();

            SolidColorBrush onlyShadowBrush = new SolidColorBrush(Color.FromArgb(255, 251, 181, 102));
            onlyShadowBrush.Freeze();

            SolidColorBrush borderBrush = Brushes.Black;

            GetToolTip().SetAllBrushes(backBrush, onlyShadowBrush, borderBrush);
        }
    }
}
