using System;
using System.Text.RegularExpressions;

internal sealed class LicenseKeyFormatter : PostalBarcode
{
    ///<summary>
    ///Creates an instance of LicenseKeyFormatter class
    ///</summary>
    public LicenseKeyFormatter() 
    {
    }

    ///<summary>
    ///Gets or sets the value to encode
    ///</summary>
    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        // Only 11 or 12 plain digits pass; anything else, including dashes, throws and leaves
        // the stored value unchanged.
        if (Regex.IsMatch(value, @"^[0-9]{11}$|^[0-9]{12}$"))
        {
            base.Content(value);
        }
        else
        {
            throw new Exception("UPCA barcode value must consist of 11 or 12 numbers");
        }
    }

    ///<summary>
    ///Renders the barcode as a list of bars
    ///</summary>
    protected override void EncodeDigitPairs()
    {
        //Remove any dash
        var chkValue = Content().Replace("-", String.Empty);

        //Calculate Check Digit, if Inverted = true
        if (this.Inverted())
        {
            try
            {
                // The check digit is computed from the dash-free value and appended, so the
                // encoded string is one digit longer than Content.
                var checkDigit = BarcodeBase.WeightedCheckDigit(chkValue); //use the value without dash when calculating the check digit
                chkValue = chkValue + checkDigit.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Start pattern
        this.AppendPattern(ResourceStrings.GetString(1721526634), ResourceStrings.GetString(1721521595));

        // Each pass consumes two digits, so the value being encoded must have an even length.
        for (int idx = 0; idx < chkValue.Length; idx += 2)
        {

            // Each digit selects a pattern that must hold at least five elements.
            string patternLeft = digitPatterns[chkValue[idx]];
            string patternRight = digitPatterns[chkValue[idx + 1]];

            //Interleave the patterns of both digits
            for (int strIndex = 0; strIndex < 5; strIndex++)
            {
                // Elements alternate left, right, left, right, so the two digits share one
                // five-step run.
                this.AppendPattern(patternLeft[strIndex].ToString(), ResourceStrings.GetString(1721519637));
                this.AppendPattern(patternRight[strIndex].ToString(), ResourceStrings.GetString(1721526631));
            }
        }

        //Stop pattern
        this.AppendPattern(ResourceStrings.GetString(1721526559), ResourceStrings.GetString(1721521537));

        // The caption groups digits 5-3-3-2 and puts the rest after two spaces, so it needs at
        // least 13 characters.
        if (ShowGuard())
            this.Caption(chkValue.Substring(0, 5) + "-" + chkValue.Substring(5, 3) + "-" + chkValue.Substring(8, 3) + "-" + chkValue.Substring(11, 2) + "  " + chkValue.Substring(13));
    }
}
