/// <summary>
/// Holds a mutable pair of double coordinates behind get and set methods; being a struct, setting a
/// value on a copy leaves the original unchanged.
/// </summary>
internal struct Position {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double x;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double y;
    public Position(double x, double y) {
        this.x = x;
        this.y = y;
    }
    public double GetX() {
        return x;
    }
    public void SetX(double value) {
        x = value;
    }
    public double GetY() {
        return y;
    }
    public void SetY(double value) {
        y = value;
    }
}
