/*
 * Stores a list of bar rectangles together with a set of plain layout numbers, and reports how far
 * the bars reach to the right and downward. Callers take the live list from GetBars and add,
 * replace or clear entries directly, so GetBounds reflects whatever the list holds at the time it
 * is called.
 */
using System.Collections.Generic;

internal sealed class BarLayer {
    private double moduleWidth;
    private double barHeight;
    private double quietZone;
    private double rowSpacing;
    private double fontSize;
    private double magnification;
    private double rowHeight;
    
    private List<BarRectangle2> bars = new List<BarRectangle2>();

    public BarLayer() {}
    /// <summary>
    /// Returns the field itself, so changes the caller makes land in this layer.
    /// </summary>
    internal List<BarRectangle2> GetBars() {
        return bars;
    }
    /// <summary>
    /// Finds the largest right edge (left + width) and the largest bottom edge (top + height) over
    /// all bars. For bars given as left, top, width, height of (0,0,2,10) and (3,1,1,10), it
    /// returns (4, 11). The result is an extent measured from the origin, not a size measured from
    /// the leftmost bar, and an empty list yields a default PointD.
    /// </summary>
    internal PointD GetBounds () {
        if (bars.Count == 0) {
            return new PointD();
        }
        BarRectangle2 bar = this.bars[0];
        double right = bar.GetLeft() + bar.GetWidth();
        double bottom = bar.GetTop() + bar.GetHeight();
        int count = this.bars.Count;
        for (int i = 1; i < count; i++) {
            bar = this.bars[i];
            if ((bar.GetLeft() + bar.GetWidth()) > right) {
                bar = this.bars[i];
                right = bar.GetLeft() + bar.GetWidth();
            }
            bar = this.bars[i];
            if ((bar.GetTop() + bar.GetHeight()) > bottom) {
                bar = this.bars[i];
                bottom = bar.GetTop() + bar.GetHeight();
            }
        }
        return new PointD(right, bottom);
    }
    public double GetModuleWidth() {
        return moduleWidth;
    }
    public void SetModuleWidth(double value) {
        moduleWidth = value;
    }
    public double GetBarHeight() {
        return barHeight;
    }
    public void SetBarHeight(double value) {
        barHeight = value;
    }
    public double GetQuietZone() {
        return quietZone;
    }
    public void SetQuietZone(double value) {
        quietZone = value;
    }
    public double GetRowSpacing() {
        return rowSpacing;
    }
    public void SetRowSpacing(double value) {
        rowSpacing = value;
    }
    public double GetFontSize() {
        return fontSize;
    }
    public void SetFontSize(double value) {
        fontSize = value;
    }
    public double GetMagnification() {
        return magnification;
    }
    public void SetMagnification(double value) {
        magnification = value;
    }
    public double GetRowHeight() {
        return rowHeight;
    }
    public void SetRowHeight(double value) {
        rowHeight = value;
    }
}
