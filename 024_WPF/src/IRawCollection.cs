/// <summary>
/// Collection contract that only exposes an untyped enumerator, read through GetRawEnumerator.
/// </summary>
internal interface IRawCollection
{
    IRawEnumerator GetRawEnumerator();
}
