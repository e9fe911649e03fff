/// <summary>
/// Accepts an item only when its Name equals the stored name and, for a LeafNode, its key equals
/// the stored value, or for a ByteEntry, its palette name does; other item types pass on name
/// alone.
/// </summary>
internal sealed class NameFilter : FilterBase
{
    private readonly string name;

    private readonly string value;

    public NameFilter(string name, string value)
    {
        this.name = name;
        this.value = value;
    }

    public bool Accepts(SerializableItem item)
    {
        if (!item.Name.Equals(name))
        {
            return false;
        }

        if ((object)item is LeafNode leaf && !leaf.GetKey().Equals(value))
        {
            return false;
        }

        if ((object)item is ByteEntry entry && !entry.GetPaletteName().Equals(value))
        {
            return false;
        }

        return true;
    }
}
