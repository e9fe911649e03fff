/*
 * Draws a single Patch Code pattern. SetBarcodeData keeps the value only in patchValue and throws
 * 11000 unless it is one digit from 1 to 6. InitializeLayout then passes patterns[digit - 1] to
 * AddPattern.
 */
namespace Neodynamic.SDK.Printing
{
	/// <summary>
	/// Patch Code barcode (patterns 1 to 6)
	/// </summary>
	sealed class PatchCodeBarcode : BarcodeSymbology2
	{
		/// <summary>
		/// Indexed by the digit minus one; for example, "3" selects "011011".
		/// </summary>
		private string[] patterns = {@"100011", @"011110", @"011011", @"001110", @"010011", @"001011"};
	
		private string patchValue = string.Empty;
		
		protected static readonly string PatchCodeFormat = @"^[0-9]$";
		internal static readonly string InputPattern = @"^[1-6]$";

		#region Construction
		public PatchCodeBarcode()
		{
		}
		#endregion

		#region BarcodeBase overrides
		public override string GetBarcodeData()
		{
			return base.GetBarcodeData();
		}

		public override void SetBarcodeData(string value)
		{
			this.patchValue = value;

			if (!PatchCodeBarcode.IsMatchPattern(this.patchValue, PatchCodeBarcode.InputPattern))
				throw new BarcodeException(11000);
		}
		#endregion

		/// <summary>
		/// Generates the Bar code
		/// </summary>
		internal override void InitializeLayout()
		{
			base.InitializeLayout();

			int num = int.Parse(this.patchValue) - 1;

			//Generate the Barcode
			this.AddPattern(patterns[num], PatchCodeFormat);
		}
	}
}
