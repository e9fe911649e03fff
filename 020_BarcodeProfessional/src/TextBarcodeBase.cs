/*
 * Encodes a digit string as a start pattern, one pattern per digit, an optional check digit and a
 * stop pattern. ResetBarCollection checks the value and calls Encode, which looks up each digit in
 * CharPatterns; InitializeCharPatterns fills that table, so it must run before encoding.
 * GetValueText strips a fixed substring, so every check and pattern works on the stripped value.
 */
using System;
using System.Collections;
using System.Globalization;
using Neodynamic.WebControls.BarcodeProfessional;

internal class TextBarcodeBase : BarcodeSymbology
{
    internal Hashtable CharPatterns;
    private static string digitsPattern = ResourceStrings.GetString(2108221944);

    public override string GetValueText()
    {
        return base.GetValueText().Replace(ResourceStrings.GetString(2108212417), string.Empty);
    }

    public override void SetValueText(string value)
    {
        base.SetValueText(value);
    }

    internal override void ResetBarCollection() {
	if (GetValueText() == null || GetValueText().Length == 0) {
	    throw new BarcodeException(10000);
	}
	if (!BarcodeSymbology.IsMatchPattern(GetValueText(), digitsPattern)) {
	    throw new BarcodeException(11000);
	}
	base.ResetBarCollection();
	Encode();
    }

    /// <summary>
    /// The check digit brings the digit sum up to a multiple of 10: for 123 the sum 6 gives 10-6 =
    /// 4, and for 55 the sum 10 gives 0. An empty value throws.
    /// </summary>
    public int ComputeChecksum()
    {
        if (GetValueText() != null && GetValueText().Length > 0) {
	    int sum = 0;
	    for (int i = 0; i < GetValueText().Length; i++) {
		char charValue = GetValueText()[i];
		sum += int.Parse(charValue.ToString(CultureInfo.InvariantCulture), 
				 CultureInfo.InvariantCulture);
	    }

	    int checksum = sum % 10;
	    if (checksum != 0) {
		checksum = 10 - checksum;
	    }

	    return checksum;
	}

	throw new BarcodeException(10000);
    }

    protected virtual void Encode() {
	AddBinaryPattern(ResourceStrings.GetString(2108214146));
	for (int i = 0; i < GetValueText().Length; i++) {
	    // Keys are boxed chars, so lookup uses the character itself; a character absent from the
	    // table yields null.
	    string text = (string)CharPatterns[GetValueText()[i]];
	    AddBinaryPattern(text);
	}

	if (GetIsDrawn()) {
	    // The check digit is added only when drawn, and it is kept as the tag for the label text;
	    // any failure in this step becomes BarcodeException 13000.
	    try {
		char c = char.Parse(ComputeChecksum().ToString(
					CultureInfo.InvariantCulture));
		string text = (string)CharPatterns[c];
		AddBinaryPattern(text);
		SetTag(c);
	    } catch {
		throw new BarcodeException(13000);
	    }
	}

	AddBinaryPattern(ResourceStrings.GetString(2108214146));
	if (GetShowChecksum()) {
	    if (GetIsDrawn() && GetAutoSize()) {
		SetCustomText(GetValueText() + GetTag().ToString());
		return;
	    }
	    SetCustomText(GetValueText());
	}
    }

    internal virtual void InitializeCharPatterns() {
	CharPatterns = new Hashtable();
	CharPatterns.Add('0', ResourceStrings.GetString(2108199057));
	CharPatterns.Add('1', ResourceStrings.GetString(2108199069));
	CharPatterns.Add('2', ResourceStrings.GetString(2108199145));
	CharPatterns.Add('3', ResourceStrings.GetString(2108199157));
	CharPatterns.Add('4', ResourceStrings.GetString(2108199105));
	CharPatterns.Add('5', ResourceStrings.GetString(2108199117));
	CharPatterns.Add('6', ResourceStrings.GetString(2108219829));
	CharPatterns.Add('7', ResourceStrings.GetString(2108199129));
	CharPatterns.Add('8', ResourceStrings.GetString(2108206885));
	CharPatterns.Add('9', ResourceStrings.GetString(2108206897));
    }
}
