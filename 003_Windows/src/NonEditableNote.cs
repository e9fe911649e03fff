/*
 * Supplies the icon for non-editable items, decoded from the editor's IconNonEditable text. It
 * gives the tooltip fixed brushes unless IconNonEditableOverride holds text.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;


sealed class NonEditableNote: IconCanvasBase
{        
    public NonEditableNote() : base(0.0)
    {
        if (String.IsNullOrWhiteSpace(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconNonEditableOverride))
        {
            SolidColorBrush nonEditableFill = new SolidColorBrush(Color.FromArgb(255, 253, 235, 232));
            nonEditableFill.Freeze();
            SolidColorBrush nonEditableStroke = new SolidColorBrush(Color.FromArgb(255, 245, 157, 141));
            nonEditableStroke.Freeze();
            // Brushes.Black is already a shared frozen brush, so it needs no Freeze call like the
            // two created above.
            SolidColorBrush textNonEditableStroke = Brushes.Black;
            this.GetToolTip().SetAllBrushes(nonEditableFill, nonEditableStroke, textNonEditableStroke);

        }
    }
    
    //Icon for non editable items
    protected override byte[] GetImageBytes()
    {
        // Throws if IconNonEditable is null or not valid Base64.
        return Convert.FromBase64String(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconNonEditable);
    }

}
