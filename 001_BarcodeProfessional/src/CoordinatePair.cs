/*
 * Holds an integer X/Y pair, with both fields hidden from the debugger view.
 */
using System.Diagnostics;
internal struct CoordinatePair {
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int X;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Y;
	public CoordinatePair(int x, int y) {
		this.X = x;
		this.Y = y;
	}
}
