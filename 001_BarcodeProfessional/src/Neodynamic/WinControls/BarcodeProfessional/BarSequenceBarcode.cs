/*
 * Draws a fixed run of bars of one module each, separated by one-module gaps. The number of bars
 * comes from the barWidth field. ResetShapes first clears the inherited shapes, then adds one
 * rectangle per bar slot, offset by the slot index times the module width.
 */
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class BarSequenceBarcode : BarcodeBase
    {
        /// <summary>
        /// Number of bars that ResetShapes draws, whatever its name says. Defaults to 10.
        /// </summary>
        private int barWidth = 10;

        public BarSequenceBarcode()
        {
        }

        public int GetBarWidth()
        {
            return barWidth;
        }

        public void SetBarWidth(int value)
        {
            // Zero or negative values throw ArgumentException and leave the current count
            // unchanged.
            if (value > 0)
            {
                barWidth = value;
            }
            else
            {
                throw new System.ArgumentException(ResourceStrings.GetString(-1988605884));
            }
        }

        internal override void ResetShapes()
        {
            base.ResetShapes();
            // Slots alternate bar, gap, bar, so 2n-1 slots hold n bars and n-1 gaps. With the
            // default 10 that is 19 slots and 10 bars, with no trailing gap.
            int count = 2 * GetBarWidth() - 1;
            bool isBar = true;
            for (int i = 0; i < count; i++)
            {
                if (isBar)
                {
                    GetShapes().GetBars().Add(new BarRectangle2(0, i * GetModuleWidth(), GetBarHeight(), GetModuleWidth()));
                }

                isBar = !isBar;
            }
        }
    }
}
