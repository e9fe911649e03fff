/// <summary>
/// Untyped cursor contract: MoveNext advances, Current returns the element as object, Dispose
/// releases it.
/// </summary>
internal interface IPlainEnumerator
{
	bool MoveNext();

	object Current();

	void Dispose();
}
