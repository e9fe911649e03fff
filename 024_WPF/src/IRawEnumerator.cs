/// <summary>
/// Untyped cursor contract with MoveNext, Reset and a Current method, not a property, that returns
/// object.
/// </summary>
internal interface IRawEnumerator
{
    bool MoveNext();
    object Current();
    void Reset();
}
