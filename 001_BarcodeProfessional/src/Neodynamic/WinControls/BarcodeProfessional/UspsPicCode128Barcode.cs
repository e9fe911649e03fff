/*
 * A Code 128 encoder fixed to subset C and inverted mode. It validates content, appends a computed
 * checksum to 19-character input, and shows the label in groups of four.
 */
using Neodynamic.WinControls.BarcodeProfessional;


namespace Neodynamic.WinControls.BarcodeProfessional
{
	internal sealed class UspsPicCode128Barcode : Code128Encoder
	{
		private string fullContent = string.Empty;

		public UspsPicCode128Barcode()
		{
			// Set in the constructor, so every instance has these settings before any content is
			// assigned.
			SetInverted(true);
			Subset(Code128.C);
		}

		public override string GetContent()
		{
			return base.GetContent();
		}

		public override void SetContent(string value)
		{
			int num1 = 0;
			if (BarcodeBase.IsMatchPattern(value, ResourceStrings.GetString(-1988605889))) {
				// Only 19-character input gets the CalculateGs1Checksum result appended; any other
				// length the pattern allows is stored as given.
				if (value.Length == 19) {
					string str = value;
					int num2 = BarcodeBase.CalculateGs1Checksum(value);
					num1 = num2;
					this.fullContent = str + num1.ToString();
				} else {
					fullContent = value;
				}
				base.SetContent(fullContent);
			} else {
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			}
		}

		protected override void RenderBars()
		{
			base.RenderBars();
			if (GetShowGuards()) {
				// Needs at least 16 characters. With a one-digit checksum, a 20-character value
				// reads as five groups of four.
				SetLabel(fullContent.Substring(0, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(4, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(8, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(12, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(16));
			}
		}
	}
}
