using System.Collections.Generic;
namespace Neodynamic.SDK.Barcode;

internal sealed class ElementHolder
{
    private List<LayoutElement> _ChildInfos = new List<LayoutElement>();

    public ElementHolder()
    {
    }

    /// <summary>
    /// Returns the live list, so callers' changes show up in this holder.
    /// </summary>
    internal List<LayoutElement> GetElements()
    {
        return this._ChildInfos;
    }
}
