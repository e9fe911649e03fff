/*
 * Supplies a different digit-to-pattern table for the checksum barcode. All validation,
 * check-digit and encoding logic is inherited; only the bar pattern for each character '0' to '9'
 * changes.
 */
using System.Collections.Generic;

internal sealed class AlternateDigitBarcode : ChecksumBarcode
{
    public AlternateDigitBarcode()
    {
    }
    /// <summary>
    /// The base constructor calls this override, so this table is in place before any build. It
    /// replaces the base table rather than adding to it.
    /// </summary>
    internal override void InitializeDigitPatterns()
    {
        DigitPatterns = new Dictionary<char, string>();
        DigitPatterns.Add('0', ResourceStrings.GetString(1721530348));
        DigitPatterns.Add('1', ResourceStrings.GetString(1721530264));
        DigitPatterns.Add('2', ResourceStrings.GetString(1721530260));
        DigitPatterns.Add('3', ResourceStrings.GetString(1721530240));
        DigitPatterns.Add('4', ResourceStrings.GetString(1721530300));
        DigitPatterns.Add('5', ResourceStrings.GetString(1721530280));
        DigitPatterns.Add('6', ResourceStrings.GetString(1721530276));
        DigitPatterns.Add('7', ResourceStrings.GetString(1721529936));
        DigitPatterns.Add('8', ResourceStrings.GetString(1721526297));
        DigitPatterns.Add('9', ResourceStrings.GetString(1721529932));
    }
}
