/*
 * Fills the inherited digitTable with one entry per digit character '0' through '9', each mapped
 * to a string loaded from the resource table.
 */
using System.Collections;
using System.Runtime.CompilerServices;
internal sealed class DigitNameTable : NumericBarcode
{
	internal override void InitializeDigitTable()
	{
		// Each call creates a new Hashtable, so a second call replaces the table instead of
		// hitting Add's duplicate-key exception.
		digitTable = new Hashtable();
		digitTable.Add('0', ResourceStrings2.GetString(1460792636));
		digitTable.Add('1', ResourceStrings2.GetString(1460792576));
		digitTable.Add('2', ResourceStrings2.GetString(1460792596));
		digitTable.Add('3', ResourceStrings2.GetString(1460792600));
		digitTable.Add('4', ResourceStrings2.GetString(1460792556));
		digitTable.Add('5', ResourceStrings2.GetString(1460792560));
		digitTable.Add('6', ResourceStrings2.GetString(1460792516));
		digitTable.Add('7', ResourceStrings2.GetString(1460792520));
		digitTable.Add('8', ResourceStrings2.GetString(1460772939));
		digitTable.Add('9', ResourceStrings2.GetString(1460792540));
	}
}
