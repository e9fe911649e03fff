/*
 * Defines a four-field cursor struct and internal enumeration contracts: IStepEnumerator moves,
 * reads and rewinds, ITypedEnumerator adds a typed current value and Flush, and the two provider
 * interfaces hand out either kind.
 */
using System.Diagnostics;

internal struct ScanCursor
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Index;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Length;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Offset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public char Marker;
}

internal interface ITypedEnumerator<T> : IStepEnumerator, IDisposeMarker
{
	/// <summary>
	/// Hides the object-returning CurrentValue of IStepEnumerator.
	/// </summary>
	new T CurrentValue();
}

internal interface IDisposeMarker
{
	void Flush();
}

internal interface IEnumerableProvider
{
	IStepEnumerator GetCursor();
}

internal interface EnumerableBase<T> : IEnumerableProvider
{
	ITypedEnumerator<T> GetEnumerator();
}

internal interface IStepEnumerator
{
	bool MoveNextItem();

	object CurrentValue();

	void Rewind();
}
