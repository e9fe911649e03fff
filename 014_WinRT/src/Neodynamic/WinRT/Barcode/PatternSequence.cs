/*
 * Lays out the pattern's bars at the narrow width, offsetting each by its element index times the
 * narrow width so that bars and gaps alternate.
 */
using System;
using Windows.Foundation;

namespace Neodynamic.WinRT.Barcode
{
	internal sealed class PatternSequence : BarcodeBase
	{		
		private int count = 10;

		public PatternSequence()
		{
		}

		public int Caption()
		{
			return count;
		}

		
		public void SetCount(int value)
		{
			if (value > 0) {
				count = value;
				return;
			}
			throw new ArgumentOutOfRangeException();				
		}

		internal override void Build()
		{
			base.Build();
			// For count 3 this gives 5 elements, with bars at indices 0, 2 and 4; SetCount rejects
			// zero or negative counts.
			var elementCount = 2 * this.Caption() - 1;
			var isBar = true;
			for (var i = 0; i < elementCount; i++) {
				if (isBar) {
					this.GetBars().GetBars().Add(new ElementBounds(0, i * this.NarrowWidth(), this.Height(), this.NarrowWidth()));
				}
				isBar = !isBar;
			}
		}	
	}
}
