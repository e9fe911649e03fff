/*
 * Draws text through the inherited module drawing after rewriting it: escapes are switched on, ~1
 * is put in front, and each È becomes ~1.
 */
using System;

sealed class EscapedTextBarcode : AztecCodeBarcode
{
	bool escapeEnabled;
	public bool GetEscapeEnabled () { return escapeEnabled; }
	public void SetEscapeEnabled (bool value) { escapeEnabled = value; }
	
	protected override void DrawModules ()
	{
		if (GetEscapeEnabled ()) Gs1BarcodeEncoder.ParseAiData (GetText ());
		if (GetShowCheck () && string.IsNullOrEmpty (GetResult ())) SetResult (Gs1BarcodeEncoder.FormatAiString (GetText ()));
		
		SetEnableEscapes (true);
		string text = GetText ();
		string normalized = Gs1BarcodeEncoder.NormalizeAiData (text);
		SetText ("~1" + normalized.Replace ('È'.ToString (), "~1"));
		// The original text is put back even if drawing throws, so the rewrite never outlives this
		// call.
		try
		{
			base.DrawModules ();
		}
		finally
		{
			SetText (text);
		}
	}
}
