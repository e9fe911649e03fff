/*
 * Checks the value, then replaces it with itself plus a computed check character and a fixed
 * suffix before PrepareSymbol builds the symbol; the constructor turns drawing off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using Neodynamic.WebControls.BarcodeProfessional;

internal sealed class DanishPostal39Barcode : DelimitedBarcodeBase
{
	private string pattern = ResourceStrings.GetString(-1988571229);

	public DanishPostal39Barcode()
	{
		SetIsDrawn(false);
	}

	internal override void ResetBarCollection()
	{
		if (GetValueText() == null || GetValueText().Length == 0)
		{
			throw new BarcodeException(10000);
		}
		if (!BarcodeSymbology.IsMatchPattern(GetValueText(), pattern))
		{
			throw new BarcodeException(11000);
		}
		base.ResetBarCollection();
		// The content is read after base.ResetBarCollection, so the check character is computed on
		// whatever state the base leaves behind.
		string text = base.GetValueText();
		char checkCharacter = CheckCharacter();
		// The stored value is replaced, so later reads of ValueText include the check character
		// and the suffix.
		string value = text + checkCharacter.ToString() + ResourceStrings.GetString(-1988571317);
		base.SetValueText(value);
		PrepareSymbol();
	}
}
