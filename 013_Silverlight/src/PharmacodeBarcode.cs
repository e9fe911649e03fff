/*
 * Turns a whole number from 3 to 131070 into a row of narrow and wide bars separated by gaps.
 * BuildPattern writes the number in a base-2 form that uses the digits 1 and 2. It stores '1' for
 * narrow, '2' for wide and '0' for a gap in the pattern field, lowest digit first. EncodeBars then
 * reads that field from the end, so the highest digit is drawn first. BuildBarcode checks the
 * number with IsValidNumber before either step runs.
 */
using System;
using System.Text;

internal sealed class PharmacodeBarcode : BarcodeBase
{
   private double narrowBarWidth = 0.02f;
   private double wideBarWidth = 0.06f;
   private double gapWidth = 0.04f;
   /// <summary>
   /// BuildPattern writes this and EncodeBars reads it within the same build; it holds the bars
   /// lowest-order first.
   /// </summary>
   private string pattern = string.Empty;

   public PharmacodeBarcode()
   {
   }

   internal static string[] ValidValues = new string[]
   {
      StringTable.Get(1554885343), StringTable.Get(1554889426), StringTable.Get(1554889434), StringTable.Get(1554879749),
      StringTable.Get(1554879758), StringTable.Get(1554879767), StringTable.Get(1554879768), StringTable.Get(1554885325),
      StringTable.Get(1554879777), StringTable.Get(1554879786), StringTable.Get(1554879804), StringTable.Get(1554879814),
      StringTable.Get(1554879816), StringTable.Get(1554879826), StringTable.Get(1554879844), StringTable.Get(1554879854),
      StringTable.Get(1554879857), StringTable.Get(1554879108), StringTable.Get(1554879119), StringTable.Get(1554879122),
      StringTable.Get(1554879141), StringTable.Get(1554879144), StringTable.Get(1554879155), StringTable.Get(1554879174),
      StringTable.Get(1554879178), StringTable.Get(1554879198), StringTable.Get(1554879202), StringTable.Get(1554879222),
      StringTable.Get(1554879226), StringTable.Get(1554878990)
   };

   public double NarrowBarWidth()
   {
      return narrowBarWidth;
   }

   public void NarrowBarWidth(double value)
   {
      narrowBarWidth = value;
   }

   public double WideBarWidth()
   {
      return wideBarWidth;
   }

   public void WideBarWidth(double value)
   {
      wideBarWidth = value;
   }

   public double GapWidth()
   {
      return gapWidth;
   }

   public void GapWidth(double value)
   {
      gapWidth = value;
   }

   internal override void BuildBarcode()
   {
      if (Code() == null && Code().Length == 0)
      {
         throw new ArgumentException(StringTable.Get(1554885917));
      }
      if (!IsValidNumber(Code()))
      {
         throw new ArgumentException(StringTable.Get(1554886000));
      }
      base.BuildBarcode();
      EncodeBars();
   }

   /// <summary>
   /// Returns false when the text does not parse as an int, falls outside 3–131070, or appears in
   /// ValidValues; otherwise it returns true.
   /// </summary>
   public bool IsValidNumber(string value)
   {
      try
      {
         int number = int.Parse(value);
         if (number < 3 || number > 131070)
         {
            return false;
         }
         int index = BarcodeBase.IndexOf(ValidValues, value);
         if (index > -1)
         {
            return false;
         }
         return true;
      }
      catch
      {
         return false;
      }
   }

   protected void EncodeBars()
   {
      BuildPattern(Code());
      {
         double width;
         char symbol;
         bool isBar;
         int i = pattern.Length - 1;
         for (; i >= 0; i--)
         {
            symbol = pattern[i];
            // '1' gives a narrow bar, '2' gives a wide bar, and any other character, which is '0'
            // here, gives a gap.
            if (symbol == '1')
            {
               width = NarrowBarWidth();
               isBar = true;
            }
            else if (symbol == '2')
            {
               width = WideBarWidth();
               isBar = true;
            }
            else
            {
               width = GapWidth();
               isBar = false;
            }
            AddBar(isBar, width);
         }
      }
      if (DisplayCode())
      {
         SetDisplayText(Code());
      }
   }

   private void BuildPattern(string value)
   {
      int number = int.Parse(value);
      if (number < 3 || number > 131070)
      {
         throw new ArgumentOutOfRangeException();
      }
      StringBuilder builder = new StringBuilder();
      int remainder = 0;
      int step = 0;
      // Each pass takes the lowest digit as 1 when the number is odd and 2 when it is even, then
      // subtracts that digit and halves. For 4: even gives '2' and (4-2)/2 = 1; then odd gives '1'
      // and 0. The pattern is "201", and EncodeBars draws a narrow bar, a gap, then a wide bar.
      while (number > 0)
      {
         remainder = number % 2;
         if (remainder == 0)
         {
            builder.Append('2');
            step = 2;
         }
         else
         {
            builder.Append('1');
            step = 1;
         }
         number = (number - step) / 2;
         // A gap goes only between bars, never after the last one. The limits 3 and 131070 give
         // "101" (two narrow bars) and sixteen wide bars.
         if (number > 0)
         {
            builder.Append('0');
         }
      }
      pattern = builder.ToString();
   }
}
