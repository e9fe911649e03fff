using System.Collections;

/// <summary>
/// Planet: the Postnet code (Modulo10Barcode) with the inverted digit patterns, three tall bars and
/// two short ones per digit (ported from part 014's twin of the same name).
/// </summary>
internal sealed class AlternateDigitBarcode : Modulo10Barcode
{
    internal override void InitializeDigitPatterns()
    {
        DigitPatterns = new Hashtable();
        DigitPatterns.Add('0', "00111");
        DigitPatterns.Add('1', "11100");
        DigitPatterns.Add('2', "11010");
        DigitPatterns.Add('3', "11001");
        DigitPatterns.Add('4', "10110");
        DigitPatterns.Add('5', "10101");
        DigitPatterns.Add('6', "10011");
        DigitPatterns.Add('7', "01110");
        DigitPatterns.Add('8', "01101");
        DigitPatterns.Add('9', "01011");
    }
}
