/*
 * Encodes a digit string as bars by looking up each digit's element string in barPatternByDigit.
 * WriteDigits writes a start pattern, then every element of every digit followed by a fixed
 * pattern, then an optional check digit written the same way, then a stop pattern. Finally it sets
 * the display text. InitPatternTable must have filled barPatternByDigit before WriteDigits runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;

internal sealed class Iata2of5Barcode : DigitPatternBarcode
{
    #region Constructors (1) 

    public Iata2of5Barcode()
        : base()
    {
    }
    #endregion Constructors 

    #region Overrides (2) 
    #region Methods (2) 

    protected override void WriteDigits()
    {
        this.AddPattern(StringTable.Get(1554877585), StringTable.Get(1554886720));

        for (int i = 0; i < Code().Length; i++)
        {
            // Lookup by character means that any character other than '0' to '9' throws
            // KeyNotFoundException.
            string code = barPatternByDigit[Code()[i]];

            //write the code binary string...
            for (int j = 0; j < code.Length; j++)
            {
                this.AddPattern(code[j].ToString(System.Globalization.CultureInfo.InvariantCulture), StringTable.Get(1554885576));
                this.AddPattern(StringTable.Get(1554885617), StringTable.Get(1554877604));
            }
        }

        #region Append Checksum
        if (AddChecksum())
        {
            try
            {
                // Only the first character of the check digit's text is used, and it is looked up
                // in the same table as the data digits.
                char csChar = ComputeCheckDigit().ToString(System.Globalization.CultureInfo.InvariantCulture)[0];

                string csCode = barPatternByDigit[csChar];

                for (int j = 0; j < csCode.Length; j++)
                {
                    this.AddPattern(csCode[j].ToString(System.Globalization.CultureInfo.InvariantCulture), StringTable.Get(1554885576));
                    this.AddPattern(StringTable.Get(1554885617), StringTable.Get(1554877604));
                }

                // The check digit is kept here; below, the display text is set from Code()
                // when DisplayCode() is on.
                this.SetChecksum(csChar);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Append Checksum

        this.AddPattern(StringTable.Get(1554877612), StringTable.Get(1554886718));

        if (DisplayCode())
        {
            // The check digit is shown only when it was added and DisplayChecksum() is on;
            // otherwise the text is Code() alone.
            if (AddChecksum() && DisplayChecksum())
            {
                //ad checksum to text
                SetDisplayText(Code() + GetChecksum().ToString());
            }
            else
            {
                SetDisplayText(Code());
            }
        }
    }

    protected override void InitPatternTable()
    {
        // A new dictionary replaces any earlier one, so calling this method again does not throw
        // on duplicate keys.
        barPatternByDigit = new System.Collections.Generic.Dictionary<char, string>();

        barPatternByDigit.Add('0', StringTable.Get(1554884892));
        barPatternByDigit.Add('1', StringTable.Get(1554884916));
        barPatternByDigit.Add('2', StringTable.Get(1554884920));
        barPatternByDigit.Add('3', StringTable.Get(1554884940));
        barPatternByDigit.Add('4', StringTable.Get(1554884944));
        barPatternByDigit.Add('5', StringTable.Get(1554884964));
        barPatternByDigit.Add('6', StringTable.Get(1554884968));
        barPatternByDigit.Add('7', StringTable.Get(1554884988));
        barPatternByDigit.Add('8', StringTable.Get(1554884224));
        barPatternByDigit.Add('9', StringTable.Get(1554882186));
    }
    #endregion Methods 
    #endregion Overrides
}
