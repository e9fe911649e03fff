/*
 * Supplies the digit table for a TextBarcodeBase symbology: each character '0' to '9' is keyed to
 * a pattern string read from ResourceStrings, and no other character has an entry.
 */
using System.Collections;

internal sealed class PlanetBarcode : TextBarcodeBase {
	internal override void InitializeCharPatterns() {
		// A new Hashtable replaces any earlier one, so calling this again avoids duplicate-key
		// errors from Add.
		this.CharPatterns = new Hashtable();
		this.CharPatterns.Add('0', ResourceStrings.GetString(-1988576751));
		this.CharPatterns.Add('1', ResourceStrings.GetString(-1988576739));
		this.CharPatterns.Add('2', ResourceStrings.GetString(-1988576727));
		this.CharPatterns.Add('3', ResourceStrings.GetString(-1988576715));
		this.CharPatterns.Add('4', ResourceStrings.GetString(-1988576831));
		this.CharPatterns.Add('5', ResourceStrings.GetString(-1988576819));
		this.CharPatterns.Add('6', ResourceStrings.GetString(-1988576807));
		this.CharPatterns.Add('7', ResourceStrings.GetString(-1988576795));
		this.CharPatterns.Add('8', ResourceStrings.GetString(-1988574877));
		this.CharPatterns.Add('9', ResourceStrings.GetString(-1988576783));
	}
}
