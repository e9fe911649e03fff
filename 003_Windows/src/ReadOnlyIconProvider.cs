/*
 * Supplies the read-only icon image by decoding a Base64 string from the editor.
 */
using System;

internal sealed class ReadOnlyIconProvider : IconCanvasBase
{
    protected override byte[] GetImageBytes()
    {
        return System.Convert.FromBase64String(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconReadOnly);
    }
}
