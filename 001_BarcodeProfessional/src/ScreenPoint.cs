/// <summary>
/// Builds display text for a shape whose stored X/Y is treated as a corner and whose X2/Y2 are
/// extents, reporting it by its centre instead. GetDisplayText briefly moves the inherited position
/// to the centre, takes the base text, restores the position, then appends centre and radius.
/// </summary>
internal sealed class ScreenPoint : Coordinate {
    private double x2;
    private double y2;
    public double GetX2() {
        return x2;
    }
    public void SetX2(double value) {
        x2 = value;
    }
    public double GetY2() {
        return y2;
    }
    public void SetY2(double value) {
        y2 = value;
    }
    protected internal override string GetDisplayText() {
        // Example: Y = 10 and Y2 = 20 give centerY = 20.
        double centerY = GetY() + GetY2() / 2d;
        double centerX = GetX() + GetX2() / 2d;
        // Radius comes from X2 alone, so Y2 never changes it; X2 = 8 gives 4.
        double radius = GetX2() / 2d;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // The centre is stored before the base text is built so that text uses it; the
        // original position is put back afterwards.
        double originalX = GetX();
        double originalY = GetY();
        SetX(centerX);
        SetY(centerY);
        try {
            builder.Append(base.GetDisplayText());
        } finally {
            SetX(originalX);
            SetY(originalY);
        }
        builder.Append(System.Environment.NewLine);
        // Invariant culture keeps the decimal point as '.', so 2.5 never prints as "2,5".
        builder.Append(centerX.ToString(System.Globalization.CultureInfo.InvariantCulture));
        builder.Append(' ');
        builder.Append(centerY.ToString(System.Globalization.CultureInfo.InvariantCulture));
        builder.Append(' ');
        builder.Append(radius.ToString(System.Globalization.CultureInfo.InvariantCulture));
        builder.Append(ResourceStrings.GetString(-1988606965));
        return builder.ToString();
    }
}
