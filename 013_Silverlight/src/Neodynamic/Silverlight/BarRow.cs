/*
 * Builds a row of alternating bars on top of the base layout, sized by a positive overshoot that
 * defaults to 10.
 */
using System;
using System.Windows;

namespace Neodynamic.Silverlight
{
	sealed class BarRow : BarcodeBase
	{
		private int overshoot = 10;

		public BarRow()
		{
		}

		public int Overshoot ()
		{
		    return overshoot;
		}
		
		public void Overshoot (int value)
		{
		    if (value <= 0) {
				throw new System.ArgumentOutOfRangeException ();
			} else {
				overshoot = value;
			} 
		}

		internal override void BuildBarcode ()
		{
			base.BuildBarcode();

		    //height of bars that will overshoot text length
		    int barsHeight = 2 * Overshoot () - 1;
			
			bool paintBar = true;
			// With overshoot 10, barsHeight is 19, so the even slots 0 to 18 paint 10 bars, each
			// placed i * ModuleWidth() along, with a gap slot between them.
			for (int i = 0; i < barsHeight; i ++) {
				if (paintBar) {
					Layout().Bars().Add (new BoundingRect(0, i * ModuleWidth(), BarHeight(), ModuleWidth()));
				}
				paintBar = !paintBar;
				
			}	
		}	
	}
}
