/*
 * Accepts an item only when its Name equals, by ordinal comparison, the string given at
 * construction.
 */
using System;

internal sealed class ValueMatchFilter : FilterBase
{
    private readonly string _guardBarChar;

    public ValueMatchFilter(string guardBarchar)
    {
        _guardBarChar = guardBarchar;
    }

    public bool Accepts(SerializableItem b)
    {
        return b.Name.Equals(_guardBarChar);
    }
}
