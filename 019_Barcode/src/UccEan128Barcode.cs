/*
 * Turns data in the form Gs1CompositeBarcode handles into escaped input for the QrCodeEncoder
 * base, then lets the base build the output.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Neodynamic.Web.MVC.Barcode;

sealed class UccEan128Barcode : QrCodeEncoder {
	private bool _useSeparator;

	public bool GetUseSeparator() {
		return _useSeparator;
	}


	public void SetUseSeparator(bool value) {
		_useSeparator = value;
	}

	protected override void BuildOutput() {
		if (GetUseSeparator())
			Gs1CompositeBarcode.EncodeAiSequence(GetData());

		// Readable text comes from the raw data before SetData below replaces it, and only when no
		// text has been set already.
		if (GetIsValidated() && String.IsNullOrEmpty(GetEncodedText()))
			SetEncodedText(Gs1CompositeBarcode.FormatAiData(GetData()));

		SetEnableEscapes(true);
		string s = Gs1CompositeBarcode.ExpandAiData(GetData());
		// Each 'È' marker in the expanded data becomes the group separator character 0x1D, placed
		// after a fixed prefix.
		SetData(EmbeddedResourceStrings.GetString(821049000) + s.Replace('È', '\x001D'));
		base.BuildOutput();
	}
}
