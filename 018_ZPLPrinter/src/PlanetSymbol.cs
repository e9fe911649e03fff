using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

// USPS Planet. Ported from part 007.
internal sealed class PlanetSymbol : PostnetSymbol
{
	/// <summary>
	/// Maps each digit character to its encoding string. Hashtable.Add throws if a key is repeated,
	/// so each digit appears once.
	/// </summary>
	internal override void InitializeCharMap()
	{
		CharMap = new Hashtable();
		CharMap.Add('0', ResourceStrings2.GetString(1460792636));
		CharMap.Add('1', ResourceStrings2.GetString(1460792576));
		CharMap.Add('2', ResourceStrings2.GetString(1460792596));
		CharMap.Add('3', ResourceStrings2.GetString(1460792600));
		CharMap.Add('4', ResourceStrings2.GetString(1460792556));
		CharMap.Add('5', ResourceStrings2.GetString(1460792560));
		CharMap.Add('6', ResourceStrings2.GetString(1460792516));
		CharMap.Add('7', ResourceStrings2.GetString(1460792520));
		CharMap.Add('8', ResourceStrings2.GetString(1460772939));
		CharMap.Add('9', ResourceStrings2.GetString(1460792540));
	}
}
