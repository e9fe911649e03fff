/*
 * Fills the inherited DigitMap with one entry for each character '0' through '9', each mapped to a
 * string taken from ResourceStrings.bqj.
 */
namespace Neodynamic.SDK.Barcode;
internal sealed class DigitWordTable : MappedDigitBarcode
{
    internal override void InitializeDigitMap()
    {
        // A new Hashtable replaces any earlier map, so a second call rebuilds it rather than
        // adding to it.
        DigitMap = new System.Collections.Hashtable();
        DigitMap.Add('0', ResourceStrings.bqj(-1709347692));
        DigitMap.Add('1', ResourceStrings.bqj(-1709347712));
        DigitMap.Add('2', ResourceStrings.bqj(-1709347700));
        DigitMap.Add('3', ResourceStrings.bqj(-1709346952));
        DigitMap.Add('4', ResourceStrings.bqj(-1709346972));
        DigitMap.Add('5', ResourceStrings.bqj(-1709346992));
        DigitMap.Add('6', ResourceStrings.bqj(-1709346980));
        DigitMap.Add('7', ResourceStrings.bqj(-1709347000));
        DigitMap.Add('8', ResourceStrings.bqj(-1709369406));
        DigitMap.Add('9', ResourceStrings.bqj(-1709347020));
    }
}
