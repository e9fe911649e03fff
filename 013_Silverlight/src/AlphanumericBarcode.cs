/*
 * Validates a code against an allowed character set and turns each digit or uppercase letter into
 * a run of symbols from a per-character pattern table. The run can be framed by 'A' and 'F'
 * symbols and followed by a computed check symbol. BuildBarcode is the entry point: it rejects a
 * code that fails the character check, calls the base build, and then EncodeCharacters appends the
 * symbols and sets the display text. ComputeCheckSymbol derives the check character from row and
 * column positions in a lookup string, and its result is always one of the pattern table's keys.
 */
using System;
using System.Collections.Generic;

internal sealed class AlphanumericBarcode : BarcodeBase
{
   /// <summary>
   /// Maps each of '0'–'9' and 'A'–'Z' to its symbol string; the constructor fills it once.
   /// </summary>
   private Dictionary<char, string> patterns;
   private bool withStartStop;

   public AlphanumericBarcode()
   {
      // Start and stop symbols are on by default; the setter can turn them off before a build.
      withStartStop = true;
      InitializePatterns();
   }

   private static string allowedCharacters = StringTable.Get(1554880280);

   public bool WithStartStop()
   {
      return withStartStop;
   }

   public void WithStartStop(bool value)
   {
      withStartStop = value;
   }

   internal override void BuildBarcode()
   {
      if (Code() == null && Code().Length == 0)
      {
         throw new ArgumentException(StringTable.Get(1554885917));
      }
      // IsMatch runs before base.BuildBarcode, so a code with a character outside
      // allowedCharacters throws ArgumentException before any symbol is appended.
      if (!BarcodeBase.IsMatch(Code(), allowedCharacters))
      {
         throw new ArgumentException(StringTable.Get(1554886000));
      }
      base.BuildBarcode();
      EncodeCharacters();
   }

   public char ComputeCheckSymbol()
   {
      if (Code() != null && Code().Length > 0)
      {
         int position = 0;
         int value = 0;
         int rowSum = 0;
         int columnSum = 0;
         int i;
         for (i = 0; i < Code().Length; i++)
         {
            if (Utilities.IsDigit(Code()[i]) || Utilities.IsUpperAsciiLetter(Code()[i]))
            {
               // The character's index in the lookup string, divided by 6, gives its row; rows 0–4
               // score 1–5 and anything from 5 on scores 0. For index 13 the row is 2, which adds
               // 3 to rowSum.
               position = StringTable.Get(1554900990).IndexOf(Code()[i]) / 6;
               if (position >= 5)
               {
                  value = 0;
               }
               else
               {
                  value = position + 1;
               }
               rowSum += value;
               // Subtracting row*6 leaves the column within the same 6-wide grid, scored the same
               // way; index 13 gives column 1, which adds 2 to columnSum.
               position = StringTable.Get(1554900990).IndexOf(Code()[i]) - position * 6;
               if (position >= 5)
               {
                  value = 0;
               }
               else
               {
                  value = position + 1;
               }
               columnSum += value;
            }
         }
         // Both sums are reduced mod 6 with 0 mapped to 6, so each ends in the range 1–6.
         rowSum %= 6;
         if (rowSum == 0)
         {
            rowSum = 6;
         }
         columnSum %= 6;
         if (columnSum == 0)
         {
            columnSum = 6;
         }
         // The two sums pick a cell in 0–35: rowSum 3 and columnSum 2 give (3-1)*6+2-1 = 13.
         value = (rowSum - 1) * 6 + columnSum - 1;
         char checkSymbol;
         // Values 0–9 become '0'–'9' (+48) and values 10–35 become 'A'–'Z' (+55), so 13 yields
         // 'D'.
         if (value < 10)
         {
            checkSymbol = (char)(value + 48);
         }
         else
         {
            checkSymbol = (char)(value + 55);
         }
         return checkSymbol;
      }
      throw new Exception(StringTable.Get(1554885473));
   }

   protected void EncodeCharacters()
   {
      if (WithStartStop())
      {
         AppendSymbol('A');
      }
      int i;
      string symbolPattern = string.Empty;
      for (i = 0; i < Code().Length; i++)
      {
         // Characters that are neither digits nor uppercase ASCII letters are skipped here and
         // also in ComputeCheckSymbol, so the check symbol covers exactly the characters that get
         // encoded.
         if (Utilities.IsDigit(Code()[i]) || Utilities.IsUpperAsciiLetter(Code()[i]))
         {
            symbolPattern = patterns[Code()[i]];
            for (int j = 0; j < symbolPattern.Length; j++)
            {
               AppendSymbol(symbolPattern[j]);
            }
         }
      }
      // The check symbol is looked up in the same pattern table as the data characters and stored
      // through SetChecksum so the display text below can show it.
      if (AddChecksum())
      {
         try
         {
            int k;
            char checkSymbol = ComputeCheckSymbol();
            string checkPattern = patterns[checkSymbol];
            for (k = 0; k < symbolPattern.Length; k++)
            {
               AppendSymbol(checkPattern[k]);
            }
            SetChecksum(checkSymbol);
         }
         catch (Exception ex)
         {
            throw ex;
         }
      }
      // The stop symbol is appended after the check symbol, so the check sits inside the
      // start/stop frame.
      if (WithStartStop())
      {
         AppendSymbol('F');
      }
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

   private void InitializePatterns()
   {
      patterns = new Dictionary<char, string>();
      patterns.Add('0', StringTable.Get(1554900769));
      patterns.Add('1', StringTable.Get(1554900788));
      patterns.Add('2', StringTable.Get(1554900799));
      patterns.Add('3', StringTable.Get(1554900802));
      patterns.Add('4', StringTable.Get(1554900821));
      patterns.Add('5', StringTable.Get(1554900824));
      patterns.Add('6', StringTable.Get(1554900835));
      patterns.Add('7', StringTable.Get(1554900854));
      patterns.Add('8', StringTable.Get(1554900857));
      patterns.Add('9', StringTable.Get(1554900108));
      patterns.Add('A', StringTable.Get(1554900119));
      patterns.Add('B', StringTable.Get(1554900122));
      patterns.Add('C', StringTable.Get(1554900141));
      patterns.Add('D', StringTable.Get(1554900144));
      patterns.Add('E', StringTable.Get(1554900155));
      patterns.Add('F', StringTable.Get(1554900174));
      patterns.Add('G', StringTable.Get(1554900177));
      patterns.Add('H', StringTable.Get(1554900196));
      patterns.Add('I', StringTable.Get(1554900207));
      patterns.Add('J', StringTable.Get(1554900210));
      patterns.Add('K', StringTable.Get(1554899973));
      patterns.Add('L', StringTable.Get(1554899976));
      patterns.Add('M', StringTable.Get(1554899987));
      patterns.Add('N', StringTable.Get(1554900006));
      patterns.Add('O', StringTable.Get(1554900009));
      patterns.Add('P', StringTable.Get(1554900028));
      patterns.Add('Q', StringTable.Get(1554900039));
      patterns.Add('R', StringTable.Get(1554900042));
      patterns.Add('S', StringTable.Get(1554900061));
      patterns.Add('T', StringTable.Get(1554900064));
      patterns.Add('U', StringTable.Get(1554900075));
      patterns.Add('V', StringTable.Get(1554900094));
      patterns.Add('W', StringTable.Get(1554900353));
      patterns.Add('X', StringTable.Get(1554900372));
      patterns.Add('Y', StringTable.Get(1554900383));
      patterns.Add('Z', StringTable.Get(1554900386));
   }
}
