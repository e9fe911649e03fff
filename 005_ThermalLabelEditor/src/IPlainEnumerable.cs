/// <summary>
/// Untyped enumerable contract whose CreateEnumerator hands out an IPlainEnumerator cursor.
/// </summary>
internal interface IPlainEnumerable
{
	IPlainEnumerator CreateEnumerator();
}
