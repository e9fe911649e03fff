/*
 * Wraps the base bar builder so the bars encode a leading 'Ó' before the validated content, while
 * the stored content and the label remain the raw value.
 */
using Neodynamic.WinControls.BarcodeProfessional;


namespace Neodynamic.WinControls.BarcodeProfessional
{
	internal sealed class LeadingCharBarcode : Gs1128Barcode
	{
		private string rawContent = string.Empty;
		internal static string ContentPattern = ResourceStrings.GetString(-1988605947);

		public override string GetContent()
		{
			return base.GetContent();
		}

		/// <summary>
		/// rawContent is stored only after validation, so a rejected value leaves it unchanged.
		/// </summary>
		public override void SetContent(string value)
		{
			if (!BarcodeBase.IsMatchPattern(value, LeadingCharBarcode.ContentPattern))
				throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
			rawContent = value;
			base.SetContent(value);
		}

		protected override void BuildBars()
		{
			SetInverted(true);
			char ch = 'Ó';
			// The content is swapped only around base.BuildBars and restored once it returns, so
			// the prefixed value is never kept as content after a successful build.
			base.SetContent(ch.ToString() + rawContent);
			base.BuildBars();
			base.SetContent(rawContent);
			if (GetShowGuards())
				SetLabel(rawContent);
		}
	}
}
