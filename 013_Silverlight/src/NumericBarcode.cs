/*
 * Encodes a string of digits as a fixed pattern, then one pattern per digit, an optional
 * check-digit pattern, and the fixed pattern again. Code() drops the separator string, so
 * validation, the check digit and the lookups all see bare digits. BuildBarcode validates the
 * code, runs the base build and then calls EncodeDigits. Subclasses change the encoding by filling
 * DigitPatterns through an override of InitializePatterns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal class NumericBarcode : BarcodeBase
{
   /// <summary>
   /// Keyed by '0'–'9'; it is internal so that a subclass's InitializePatterns can fill it instead.
   /// </summary>
   internal Dictionary<char, string> DigitPatterns;

   public NumericBarcode()
   {
      InitializePatterns();
   }

   private static string allowedCharacters = StringTable.Get(1554886812);

   public override string Code()
   {
      // The getter strips the separator string, so lengths, check digits and pattern lookups
      // all see content without it; base.Code() still keeps it.
      return base.Code().Replace(StringTable.Get(1554885107), string.Empty);
   }

   public override void Code(string value)
   {
      base.Code(value);
   }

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
      EncodeDigits();
   }

   /// <summary>
   /// Adds the digits and returns the amount that lifts the sum to a multiple of 10: '125' sums to
   /// 8 and gives 2, while '1234' sums to 10 and gives 0. A non-digit makes int.Parse throw
   /// FormatException.
   /// </summary>
   public int ComputeCheckDigit()
   {
      if (Code() != null && Code().Length > 0)
      {
         int sum = 0;
         int i;
         for (i = 0; i < Code().Length; i++)
         {
            sum += int.Parse(Code()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
         }
         int checkDigit = sum % 10;
         if (checkDigit != 0)
         {
            checkDigit = 10 - checkDigit;
         }
         return checkDigit;
      }
      throw new Exception(StringTable.Get(1554885473));
   }

   protected virtual void EncodeDigits()
   {
      AppendPattern(StringTable.Get(1554885568));
      for (int i = 0; i < Code().Length; i++)
      {
         string digitPattern = DigitPatterns[Code()[i]];
         AppendPattern(digitPattern);
      }
      if (AddChecksum())
      {
         try
         {
            // The check digit is always 0–9, so its single character is always a key of
            // DigitPatterns.
            char checkChar = ComputeCheckDigit().ToString(CultureInfo.InvariantCulture)[0];
            string checkPattern = DigitPatterns[checkChar];
            AppendPattern(checkPattern);
            SetChecksum(checkChar);
         }
         catch (Exception ex)
         {
            throw ex;
         }
      }
      AppendPattern(StringTable.Get(1554885568));
      if (DisplayCode())
      {
         if (AddChecksum() && DisplayChecksum())
         {
            SetDisplayText(Code() + GetChecksum().ToString());
            return;
         }
         SetDisplayText(Code());
      }
   }

   internal virtual void InitializePatterns()
   {
      DigitPatterns = new Dictionary<char, string>();
      DigitPatterns.Add('0', StringTable.Get(1554879367));
      DigitPatterns.Add('1', StringTable.Get(1554879371));
      DigitPatterns.Add('2', StringTable.Get(1554879391));
      DigitPatterns.Add('3', StringTable.Get(1554879395));
      DigitPatterns.Add('4', StringTable.Get(1554879415));
      DigitPatterns.Add('5', StringTable.Get(1554879419));
      DigitPatterns.Add('6', StringTable.Get(1554877842));
      DigitPatterns.Add('7', StringTable.Get(1554879439));
      DigitPatterns.Add('8', StringTable.Get(1554879443));
      DigitPatterns.Add('9', StringTable.Get(1554879463));
   }
}
