/*
 * Provides a digit table keyed by the characters '0'–'9', each mapped to a pattern string from the
 * resources. `InitializeDigitTable` replaces any earlier table.
 */
using System.Collections;
internal sealed class DigitMap : CheckDigitBarcode {
	internal override void InitializeDigitTable() {
		// A new Hashtable each time avoids duplicate-key errors from `Add` when this is called
		// again.
		this.digitTable = new Hashtable();
		this.digitTable.Add('0', ResourceStrings.GetString(-1988576751));
		this.digitTable.Add('1', ResourceStrings.GetString(-1988576739));
		this.digitTable.Add('2', ResourceStrings.GetString(-1988576727));
		this.digitTable.Add('3', ResourceStrings.GetString(-1988576715));
		this.digitTable.Add('4', ResourceStrings.GetString(-1988576831));
		this.digitTable.Add('5', ResourceStrings.GetString(-1988576819));
		this.digitTable.Add('6', ResourceStrings.GetString(-1988576807));
		this.digitTable.Add('7', ResourceStrings.GetString(-1988576795));
		this.digitTable.Add('8', ResourceStrings.GetString(-1988574877));
		this.digitTable.Add('9', ResourceStrings.GetString(-1988576783));
	}
}
