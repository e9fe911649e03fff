/*
 * A MenuStrip that also implements IDockingArea, supplying PriorityLevel as a fixed value.
 */
using Infragistics.Win.UltraWinDock;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public class DockAreaMenuStrip : MenuStrip, IDockingArea
    {
        public DockAreaMenuStrip() : base()
        {
        }

        #region - Properties -

        public int PriorityLevel
        {
            // Hard-coded, so every instance reports the same priority, 10000.
            get { return 10000; }
        }
        #endregion
    }
}
