/// <summary>
/// Typed enumerable whose GetEnumerator returns an IGenericEnumerator&lt;T0&gt;, alongside the
/// untyped CreateEnumerator it inherits.
/// </summary>
internal interface IGenericEnumerable<T0> : IPlainEnumerable
{
	IGenericEnumerator<T0> GetEnumerator();
}
