/*
 * Supplies a comment icon decoded from the editor's IconComment text. When the editor's
 * ActualSizeLabelFallback is blank, it also gives the tooltip a fixed fill, border and text brush.
 */
using System;
using System.Windows.Media;
using System.Windows;

sealed class CommentNote: IconCanvasBase
{        
    public CommentNote(): base(200.0)
    {

        // The brushes are applied only when ActualSizeLabelFallback is null, empty or whitespace;
        // otherwise SetAllBrushes is never called.
        if (String.IsNullOrWhiteSpace(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.ActualSizeLabelFallback))
        {
            SolidColorBrush dashRectangleFill = new SolidColorBrush(Color.FromArgb(255, 252, 247, 209));
            dashRectangleFill.Freeze();
            SolidColorBrush dashRectangleStroke = new SolidColorBrush(Color.FromArgb(255, 255, 232, 100));
            dashRectangleStroke.Freeze();
            SolidColorBrush dashRectangleStrokeText = new SolidColorBrush(Color.FromArgb(255, 63, 62, 56));
            dashRectangleStrokeText.Freeze();
            this.GetToolTip().SetAllBrushes(dashRectangleFill, dashRectangleStroke, dashRectangleStrokeText);

        }
    }

    //Icon for comments
    protected override byte[] GetImageBytes()
    {
        // Convert.FromBase64String throws if IconComment is null or not valid Base64.
        return Convert.FromBase64String(Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconComment);
    }
}
