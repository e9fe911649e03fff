using System;

namespace Neodynamic.SDK.Printing
{
	/// <summary>
	/// FIM (Facing Identification Mark) barcode
	/// </summary>
	sealed class FimBarcode: BarcodeSymbology2
	{
		private FIM fimCode;
		private static int[] fimPatterns = new int[]{82181, 70737, 83013, 86293};

		public FIM GetFimCode()
		{
			return this.fimCode;
		}
		
		public void SetFimCode(FIM value)
		{
			this.fimCode = value;
		}

		#region Private Methods

		private string GetPattern(FIM inValue)
		{
			// The enum value indexes the table directly, so only values 0 to 3 are valid; the
			// binary form has no leading zeros, and its length sets the bar count.
			return Convert.ToString(fimPatterns[(int)inValue], 2);
		}
		#endregion

		#region BarcodeBase overrides
		
		/// <summary>
		/// Generates the Bar code
		/// </summary>
		internal override void InitializeLayout()
		{
			// The base layout is set up before any bars are added.
			base.InitializeLayout();

			//FIM is a single character so let's generate the barcode for it
			string FIMAsBinary = this.GetPattern(this.GetFimCode());

			//Generate the Barcode
			for (int i = 0; i < FIMAsBinary.Length; i++)
			{
				//draw black bar
				AddBar(FIMAsBinary[i] == '1', this.GetModuleWidth());
			}
		}
		#endregion


	}
}
