// USPS PIC Code 128: part 001's Code128Barcode2 (the class its engine builds for this symbology), ported onto
// this part's Code128Encoder under the name RenderOptions.Build calls it by.
namespace Neodynamic.SDK.Barcode;

	internal sealed class UspsPicCode128Barcode : Code128Encoder
	{
		private string fullContent = string.Empty;

		/// <summary>
		/// Uses a fixed subset and the inverted flag set at construction.
		/// </summary>
		public UspsPicCode128Barcode()
		{
			SetShowText(true);
			SetCodeSet(Code128.C);
		}

		public override string GetText()
		{
			return base.GetText();
		}

		public override void SetText(string value)
		{
			int num1 = 0;
			if (BarcodeBase.IsMatchPattern(value, ResourceStrings.GetString(-1988605889))) {
				// A 19-character value gets a computed check digit appended, giving 20 characters;
				// other matching lengths are kept as they are.
				if (value.Length == 19) {
					num1 = BarcodeBase.CalculateModulus10Checksum(value);
					this.fullContent = value + num1.ToString();
				} else {
					fullContent = value;
				}
				base.SetText(fullContent);
			} else {
				throw new BarcodeException(11000);
			}
		}

		protected override void RenderBars()
		{
			base.RenderBars();
			if (GetDisplayCode()) {
				// The label groups fixed four-character runs, so fullContent must be at least 16
				// characters long.
				SetResult(fullContent.Substring(0, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(4, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(8, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(12, 4) + ResourceStrings.GetString(-1988563893) + fullContent.Substring(16));
			}
		}
	}
