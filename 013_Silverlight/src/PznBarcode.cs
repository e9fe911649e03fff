/*
 * Encodes a digit code as '*', '-', each character and a computed check character. Each is drawn
 * through barMask and followed by a one-module gap, and a closing '*' with no gap after it ends
 * the row. BuildBarcode checks the characters and runs the base build before EncodeSymbols. The
 * check character is always added, and the display text carries a fixed prefix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class PznBarcode : BarcodeBase
{
   private Dictionary<char, string> patterns;

   public PznBarcode()
   {
      InitializePatterns();
   }

   private static string barMask = StringTable.Get(1554883032);
   private static string allowedCharacters = StringTable.Get(1554880258);

   internal override void BuildBarcode()
   {
      if (Code() == null && Code().Length == 0)
      {
         throw new ArgumentException(StringTable.Get(1554885917));
      }
      if (!BarcodeBase.IsMatch(Code(), allowedCharacters))
      {
         throw new ArgumentException(StringTable.Get(1554886000));
      }
      base.BuildBarcode();
      EncodeSymbols();
   }

   public char ComputeCheckChar(string value)
   {
      if (value != null && value.Length > 0)
      {
         int sum = 0;
         // Weights start at 2 for a 6-character value and at 1 otherwise. For "123456":
         // 1*2+2*3+3*4+4*5+5*6+6*7 = 112, and 112 % 11 = 2, giving '2'.
         int weightOffset = value.Length == 6 ? 2 : 1;
         int i;
         for (i = 0; i < value.Length; i++)
         {
            sum += int.Parse(value[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) * (i + weightOffset);
         }
         int remainder = sum % 11;
         // A remainder of 10 has no single-digit form, so the method throws instead of returning a
         // character.
         if (remainder == 10)
         {
            throw new Exception();
         }
         return remainder.ToString()[0];
      }
      throw new Exception(StringTable.Get(1554885473));
   }

   protected void EncodeSymbols()
   {
      AppendCharacter('*');
      AppendCharacter('-');
      for (int i = 0; i < Code().Length; i++)
      {
         AppendCharacter(Code()[i]);
      }
      try
      {
         // The check character is computed and appended on every build, with no AddChecksum test;
         // any exception from ComputeCheckChar leaves the build.
         char checkChar = ComputeCheckChar(Code());
         AppendCharacter(checkChar);
         SetChecksum(checkChar);
      }
      catch (Exception ex)
      {
         throw ex;
      }
      AddPattern(patterns['*'], barMask);
      if (DisplayCode())
      {
         if (DisplayChecksum())
         {
            SetDisplayText(StringTable.Get(1554901008) + Code() + GetChecksum().ToString());
            return;
         }
         SetDisplayText(StringTable.Get(1554901008) + Code());
      }
   }

   /// <summary>
   /// Each character ends with a space of ModuleWidth, which keeps neighbouring characters apart.
   /// </summary>
   private void AppendCharacter(char value)
   {
      AddPattern(patterns[value], barMask);
      AddBar(false, ModuleWidth());
   }

   private void InitializePatterns()
   {
      patterns = new Dictionary<char, string>();
      patterns.Add('0', StringTable.Get(1554882909));
      patterns.Add('1', StringTable.Get(1554882925));
      patterns.Add('2', StringTable.Get(1554882941));
      patterns.Add('3', StringTable.Get(1554890381));
      patterns.Add('4', StringTable.Get(1554890397));
      patterns.Add('5', StringTable.Get(1554890413));
      patterns.Add('6', StringTable.Get(1554890429));
      patterns.Add('7', StringTable.Get(1554890445));
      patterns.Add('8', StringTable.Get(1554890461));
      patterns.Add('9', StringTable.Get(1554890477));
      patterns.Add('-', StringTable.Get(1554889885));
      patterns.Add('*', StringTable.Get(1554889741));
   }
}
