using System.Collections.Generic;
namespace Neodynamic.SDK.Barcode;

internal sealed class ElementHolder
{
    private List<Element> _ChildInfos = new List<Element>();

    public ElementHolder()
    {
    }

    /// <summary>
    /// Returns the live list, so callers' changes show up in this holder.
    /// </summary>
    internal List<Element> GetElements()
    {
        return this._ChildInfos;
    }
}
