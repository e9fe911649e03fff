/// <summary>
/// Typed enumerator whose Current hides the inherited object-returning Current, and which can also
/// be executed.
/// </summary>
internal interface IItemEnumerator<T> : IRawEnumerator, IExecutable
{
    new T Current();
}
