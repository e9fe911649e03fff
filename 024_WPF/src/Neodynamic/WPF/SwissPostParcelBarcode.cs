using System.Windows;

namespace Neodynamic.WPF
{
	/// <summary>
	/// This class defines the CODE 128 (subsets A, B, C) barcode type.
	/// This barcode is a continuous, high-density, alphanumeric symbology positionable to any
	/// format developer requirements.
	/// </summary>
	internal sealed class SwissPostParcelBarcode : Code128Encoder
	{
		//constructors
		public SwissPostParcelBarcode()
		{
			// This variant always starts inverted and locked to code set C, which packs two digits
			// per symbol character.
			base.SetInverted(true);
			this.SetCodeSet(Neodynamic.WPF.Code128.C);
		}

		private string rawText = string.Empty;

		public override string GetText()
		{
			return base.GetText();
		}

		public override void SetText(string text)
		{
			// Text that fails the pattern check is refused with error 11000 and is not stored.
			// rawText and the base text therefore always change together.
			if (BarcodeSymbology.MatchesPattern(text, StringTable.GetCachedString(-809506543)))
			{
				rawText = text;
				base.SetText(text);
			}				
			else
			{
				throw new BarcodeException(11000);//invalid character in data
			}				
		}

		protected override void BuildSymbol()
		{
			base.BuildSymbol();
		
			if (this.GetRightAligned())
			{
				// The caption is built from fixed slices 0-2, 2-4, 4-10 and 10 to the end, with a
				// separator between groups. The text must have at least 10 characters here or
				// Substring throws.
				this.SetCaption(this.rawText.Substring(0, 2) + StringTable.GetCachedString(-809520149) + this.rawText.Substring(2, 2) + StringTable.GetCachedString(-809520149) + this.rawText.Substring(4, 6) + StringTable.GetCachedString(-809520149) + this.rawText.Substring(10));
			}
		}
	}
}
