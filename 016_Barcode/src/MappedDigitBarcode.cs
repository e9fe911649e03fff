/*
 * Builds a linear barcode by turning each digit into a five-element pattern taken from DigitMap,
 * with a guard pattern "8" at each end. When ShowText is set, Encode also appends the pattern for
 * a check digit from ComputeCheckDigit and stores that digit with SetTag, so the caption can show
 * it. Validate checks for non-empty digit data before calling Encode.
 */
using System;
using System.Collections;

using System.Globalization;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Base class for linear barcodes which map each digit to a bar pattern through a lookup table
/// </summary>

class MappedDigitBarcode : BarcodeBase
{
    /// <summary>
    /// Keys are digit chars and values are five-character patterns. Each entry has exactly two 1s.
    /// </summary>
    internal Hashtable DigitMap;

    #region constructors...
    public MappedDigitBarcode()
    {
        InitializeDigitMap();
    }
    #endregion

    #region properties...
    public override string GetText()
    {
        return base.GetText().Replace("[a-z]", string.Empty);
    }

    public override void SetText(string value)
    {
        base.SetText(value);
    }
    #endregion

    #region methods...
    // Method overriden from BarcodeBase...
    internal override void Validate()
    {
        if (Data() == null || Data().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!IsMatchPattern(Data(), "[0-9]{1,9}"))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.Validate();

        Encode();
    }


    /// <summary>
    /// Makes the digit sum plus the check digit a multiple of ten. For example, "123" sums to 6,
    /// giving 4, and "55" sums to 10, giving 0.
    /// </summary>
    public int ComputeCheckDigit()
    {

        if (Data() != null && Data().Length > 0)
        {
            int sum = 0;
            foreach (char ch in Data())
            {
                sum += int.Parse(ch.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
            }

            int r = sum % 10;

            if (r != 0)
            {
                r = 10 - r;
            }

            return r;
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

    }


    // Builds the bar pattern for the current value...
    protected virtual void Encode()
    {
        int i;

        //Start Guard
        AddPostnetBars("8");
        for (i = 0; i < Data().Length; i++)
        {
            // The lookup uses the char itself as the key, so it matches the char keys added in
            // InitializeDigitMap.
            string digitPattern = (string)this.DigitMap[Data()[i]];
            AddPostnetBars(digitPattern);
        }

        //Checksum
        if (this.GetShowText())
        {
            try
            {
                // The check digit is always 0 to 9, so its string form is one character and
                // char.Parse turns it into a map key. Any failure in this block is rethrown as
                // CHECKSUM_GEN_FAILED.
                char checkChar = char.Parse(ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                string digitPattern = (string)this.DigitMap[checkChar];
                AddPostnetBars(digitPattern);
                this.SetTag(checkChar);
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }
        }
        //End Guard
        AddPostnetBars("8");

        //Caption
        if (this.GetDisplayCode())
        {
            // The check digit joins the caption only if it was encoded (ShowText) and
            // DisplayChecksum is on.
            if (this.GetShowText() && this.GetDisplayChecksum())
            {
                this.SetResult(Data() + this.GetTag().ToString());
            }
            else
            {
                SetResult(Data());
            }
        }

    }

    /// <summary>
    /// Virtual, so a subclass can replace the table. The base constructor calls it before any
    /// encoding happens.
    /// </summary>
    internal virtual void InitializeDigitMap()
    {
        DigitMap = new Hashtable();
        DigitMap.Add('0', "11000");
        DigitMap.Add('1', "00011");
        DigitMap.Add('2', "00101");
        DigitMap.Add('3', "00110");
        DigitMap.Add('4', "01001");
        DigitMap.Add('5', "01010");
        DigitMap.Add('6', "01100");
        DigitMap.Add('7', "10001");
        DigitMap.Add('8', "10010");
        DigitMap.Add('9', "10100");


    }
    #endregion
}
