/// <summary>
/// Accepts an item when SourceComparer.IsEqualNode returns true for it against the source item
/// fixed at construction.
/// </summary>
internal sealed class SourceMatcher : FilterBase
{
    private readonly SerializableItem source;

    public SourceMatcher(SerializableItem source)
    {
        this.source = source;
    }

    public bool Accepts(SerializableItem item)
    {
        return SourceComparer.IsEqualNode(item, source);
    }
}
