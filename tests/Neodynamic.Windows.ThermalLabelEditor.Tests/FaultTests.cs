using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using Xunit;

// Faults on the editor helpers that the label app calls.
public class EditorHelperFaultTests
{
    // A font in another unit is converted to points for GDI: a quarter inch is 18 points.
    [Fact]
    public void ConvertToGdiFont_TakesFontsInOtherUnits()
    {
        using (System.Drawing.Font gdi = FontUtils.ConvertToGdiFont(new Font("DejaVu Sans", 0.25) { Unit = FontUnit.Inch }))
            Assert.Equal(18, gdi.SizeInPoints, 3);
    }

    // Undo/redo copies a saved document over the current one: a small label over one with wide margins.
    [Fact]
    public void UpdateFrom_CopiesASmallLabelOverOneWithWideMargins()
    {
        var doc = new LabelDocument { Width = 4, Height = 4 };
        doc.Margin = new FrameThickness(1.5, 1.5, 1.5, 1.5);

        doc.UpdateFrom(new LabelDocument { Width = 2, Height = 1 });

        Assert.Equal(2, doc.Width);
        Assert.Equal(1, doc.Height);
        Assert.Equal(0, doc.Margin.Left);
    }
}
