/*
 * Wraps a list of ArgumentPack items; GetElements hands out the live list for callers to change.
 */
using System.Collections.Generic;

internal sealed class ElementCollection
{
    private List<ArgumentPack> _Elements = new List<ArgumentPack>();

    public ElementCollection()
    {
        
    }

    internal List<ArgumentPack> GetElements()
    {
        return _Elements;
    }
}
