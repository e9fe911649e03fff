/*
 * Holds a list of ArgumentPack entries; GetElements returns that same list, not a copy.
 */
using System.Collections.Generic;
namespace Neodynamic.SDK.Barcode;

internal sealed class ElementHolder
{
    private List<ArgumentPack> _ChildInfos = new List<ArgumentPack>();

    public ElementHolder()
    {
    }

    internal List<ArgumentPack> GetElements()
    {
        return this._ChildInfos;
    }
}
