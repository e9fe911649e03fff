/*
 * Accepts a code only when it matches a pattern, then writes it as pairs of digits whose bar
 * patterns are interleaved between fixed start and end patterns.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class PostalBarcode : PatternWriter
{
   public PostalBarcode()
   {
   }

   public override string Code()
   {
      return base.Code();
   }

   public override void Code(string value)
   {
      if (Regex.IsMatch(value, StringTable.Get(1554880914)))
      {
         base.Code(value);
         return;
      }
      throw new Exception(StringTable.Get(1554879577));
   }

   protected override void WriteDigits()
   {
      int i, j;
      string firstPattern, secondPattern;
      try
      {
         // A 9-character code gets its Modulo10 check digit appended to the stored code, making 10
         // characters; later calls see 10 characters and add nothing.
         if (Code().Length == 9)
         {
            int checkDigit = BarcodeBase.Modulo10CheckDigit(Code());
            base.Code(base.Code() + checkDigit.ToString());
         }
      }
      catch (Exception ex)
      {
         throw ex;
      }
      AddPattern(StringTable.Get(1554877585), StringTable.Get(1554886720));
      for (i = 0; i < Code().Length; i += 2)
      {
         firstPattern = barPatternByDigit[Code()[i]];
         secondPattern = barPatternByDigit[Code()[i + 1]];
         // Each digit pattern contributes five elements, alternating between the first and second
         // digit with different second arguments. The pair loop needs an even length because it
         // reads Code()[i + 1].
         for (j = 0; j < 5; j++)
         {
            AddPattern(firstPattern[j].ToString(CultureInfo.InvariantCulture), StringTable.Get(1554885576));
            AddPattern(secondPattern[j].ToString(CultureInfo.InvariantCulture), StringTable.Get(1554877604));
         }
      }
      AddPattern(StringTable.Get(1554877612), StringTable.Get(1554886718));
      if (DisplayCode())
      {
         SetDisplayText(Code());
      }
   }
}
