/*
 * Rewrites the stored data just before drawing, expanding application identifier data, then lets
 * the base class draw modules from the new value.
 */
using System;

namespace Neodynamic.Web.MVC.Barcode
{
	/// <summary>
	/// Prepares application identifier data before the modules are drawn.
	/// </summary>
	internal sealed class BarcodeInputPreparer : RectMicroQRCodeBarcode
	{
		private bool _addCheckDigit;

		public bool GetAddCheckDigit()
		{
			return _addCheckDigit;
		}

		public void SetAddCheckDigit(bool value)
		{
			_addCheckDigit = value;
		}

		protected override void DrawModules()
		{
			if (GetAddCheckDigit())
				Gs1CompositeBarcode.EncodeAiSequence(GetData());

			// Readable text is set only when validated and still empty, so earlier text is kept.
			if (GetIsValidated() && String.IsNullOrEmpty(GetEncodedText()))
				SetEncodedText(Gs1CompositeBarcode.FormatAiData(GetData()));

			SetEnableEscapes(true);
			
			string codeData = Gs1CompositeBarcode.ExpandAiData(GetData());
			// Each 'È' becomes the ASCII group separator 0x1D.
			SetData(EmbeddedResourceStrings.GetString(821049000) + codeData.Replace('È','\x1D'));
						
			base.DrawModules();
		}
	}
}
