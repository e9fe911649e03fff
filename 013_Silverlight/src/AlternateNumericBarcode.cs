/*
 * Reuses all of NumericBarcode's validation, check digit and encoding, and changes only the
 * per-digit pattern table.
 */
using System.Collections.Generic;

internal sealed class AlternateNumericBarcode : NumericBarcode
{
   public AlternateNumericBarcode()
   {
   }

   /// <summary>
   /// The NumericBarcode constructor calls this instead of the base setup, so only this table for
   /// '0'–'9' is used.
   /// </summary>
   internal override void InitializePatterns()
   {
      DigitPatterns = new Dictionary<char, string>();
      DigitPatterns.Add('0', StringTable.Get(1554878995));
      DigitPatterns.Add('1', StringTable.Get(1554879015));
      DigitPatterns.Add('2', StringTable.Get(1554879019));
      DigitPatterns.Add('3', StringTable.Get(1554879039));
      DigitPatterns.Add('4', StringTable.Get(1554879043));
      DigitPatterns.Add('5', StringTable.Get(1554879063));
      DigitPatterns.Add('6', StringTable.Get(1554879067));
      DigitPatterns.Add('7', StringTable.Get(1554879087));
      DigitPatterns.Add('8', StringTable.Get(1554877862));
      DigitPatterns.Add('9', StringTable.Get(1554879091));
   }
}
