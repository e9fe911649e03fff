/*
 * Holds a row, a column, a length and a delimiter character as plain public fields, each hidden
 * from debugger variable views.
 */
using System.Diagnostics;

internal struct EncodingOptions
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Row;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Column;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Length;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public char Delimiter;
}
