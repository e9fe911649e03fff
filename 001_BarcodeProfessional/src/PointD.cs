/*
 * A mutable pair of double coordinates reached through getter and setter methods. As a struct it
 * is copied on assignment, so calling SetX on a copy leaves the original unchanged.
 */
using System.Diagnostics;



internal struct PointD {

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double x;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double y;

    public PointD(double x, double y) {

        this.x = x;

        this.y = y;

    }

    public double GetX() {

        return this.x;

    }

    public void SetX(double value) {

        this.x = value;

    }

    public double GetY() {

        return this.y;

    }

    public void SetY(double value) {

        this.y = value;

    }

}
