/// <summary>
/// Declares iterator contracts: an untyped one with MoveNext, Current and Reset, a typed one that
/// adds Dispose and a typed Current, and sources that create them.
/// </summary>
internal interface IDisposing
{
	void Dispose();
}

internal interface IEnumerableSource
{
	IStateIterator CreateEnumerator();
}

internal interface EnumerableBase<T> : IEnumerableSource
{
	ITypedIterator<T> GetEnumerator();
}

internal interface IStateIterator
{
	bool MoveNext();
	object Current();
	void Reset();
}

internal interface ITypedIterator<T> : IStateIterator, IDisposing
{
	new T Current();
}
