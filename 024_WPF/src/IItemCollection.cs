/// <summary>
/// Collection that hands out a typed enumerator while still offering the untyped one it inherits.
/// </summary>
internal interface IItemCollection<T> : IRawCollection
{
    IItemEnumerator<T> GetEnumerator();
}
