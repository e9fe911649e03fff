using System;
using System.Text.RegularExpressions;

internal sealed class GroupedCode : CheckedBarcodeBase
{
   public GroupedCode()
   {
      AddChecksum(false);
      WideRatio(3d);
      BarHeight(Utilities.InchesToPixels(0.2));
   }

   public override string Code()
   {
      return base.Code();
   }

   public override void Code(string value)
   {
      // The value must match the pattern first; then every separator string is removed, so
      // Code() holds only the joined characters.
      if (Regex.IsMatch(value, StringTable.Get(1554881434)))
      {
         string cleaned = value.Replace(StringTable.Get(1554885107), string.Empty);
         base.Code(cleaned);
         return;
      }
      throw new Exception(StringTable.Get(1554881487));
   }

   protected override void WriteBars()
   {
      base.WriteBars();
      // Groups of 5, 6, 6 and 2 characters start at offsets 0, 5, 11 and 17, with the removed
      // separator put back between them. Code() shorter than 19 characters makes Substring throw.
      if (DisplayCode())
      {
         string[] parts = new string[8];
         parts[0] = StringTable.Get(1554881507);
         parts[1] = Code().Substring(0, 5);
         parts[2] = StringTable.Get(1554885107);
         parts[3] = Code().Substring(5, 6);
         parts[4] = StringTable.Get(1554885107);
         parts[5] = Code().Substring(11, 6);
         parts[6] = StringTable.Get(1554885107);
         parts[7] = Code().Substring(17, 2);
         SetDisplayText(string.Concat(parts));
      }
   }
}
