using System.Drawing;
using Neodynamic.SDK.Printing;

namespace Valtatia.ExLabel
{
    public partial class frmMain
    {
        /// <summary>
        /// An item's position and size in the label's units, as the centring commands need it.
        /// </summary>
        private RectangleF GetItemBounds(Item item)
        {
            double w = 0, h = 0;
            if (item is TextItem t) { w = t.Width; h = t.Height; }
            else if (item is BarcodeItem b) { w = b.Width; h = b.Height; }
            else if (item is ImageItem i) { w = i.Width; h = i.Height; }
            else if (item is ShapeItem s) { w = s.Width; h = s.Height; }
            return new RectangleF((float)item.X, (float)item.Y, (float)w, (float)h);
        }
    }
}
