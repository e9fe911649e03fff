/*
 * Interleaved 2 of 5 and ITF-14 writers built on GlyphWriterBase. Both reuse its byteTable and
 * getUCCDigit but draw digits in pairs between start and stop patterns, alternating the first
 * digit's five elements with the second's. Interleaved2of5Symbol adds the check digit only when
 * GetShowBorder is true. Itf14Symbol always adds it, accepts in SetValue only values matching its
 * pattern, and groups its caption.
 */
using System.Text.RegularExpressions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

	/// <summary>
	/// Interleaved 2 of 5 encodes digits in pairs, so the data plus optional check digit must have
	/// an even length.
	/// </summary>
	// Interleaved 2 of 5. Ported from part 007.
internal class Interleaved2of5Symbol : GlyphWriterBase
	{
		protected override void WriteEntries()
		{
			string nextString = null;
			char c2 = '\0';
			int i2 = 0;

			// The same resource string is prefixed in the two cases where the digit count plus the
			// optional check digit is odd: an even length with a check digit, or an odd length
			// without one.
			if ((this.GetCode().Length % 2) == 0)
			{//Even size
				if (this.GetShowBorder())
				{
					this.SetValue(ResourceStrings2.GetString(1460767125) + this.GetCode());
				}
			}
			else
			{
				if (!this.GetShowBorder())
				{
					this.SetValue(ResourceStrings2.GetString(1460767125) + this.GetCode());
				}
			}

			if (this.GetShowBorder())
			{
				try
				{
					i2 = getUCCDigit();
					c2 = System.Convert.ToChar(i2.ToString(System.Globalization.CultureInfo.InvariantCulture));
					nextString = this.GetCode() + c2.ToString();
					this.SetChecksum(c2);
				}
				catch (System.Exception ex)
				{
					throw ex;
				}
			}
			else
			{
				nextString = this.GetCode();
			}

			#region "Pattern Creation Algorithm"
			this.AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));

			// Stepping by 2 up to Length − 1 draws whole pairs only, so an unpaired last character
			// is not drawn.
			for (int i = 0; i < (nextString.Length - 1); i += 2)
			{
				string pattern1 = (string)byteTable[nextString[i]];
				string pattern2 = (string)byteTable[nextString[i + 1]];

				// The five elements of the two digits alternate, the first digit's with one
				// resource string and the second's with another; this is what interleaves them.
				for (int k = 0; k < 5; k++)
				{
					var c = pattern1[k];
					this.AddPattern(c.ToString(System.Globalization.CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
					c = pattern2[k];
					this.AddPattern(c.ToString(System.Globalization.CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460780090));
				}
			} //end For
			#endregion

			this.AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));

			//draw human readable data beneath the barcode if necessary
			if (GetShowCaption())
			{
				if (this.GetShowBorder() && GetInverted())
				{
					this.SetHumanReadableText(this.GetCode() + this.GetChecksum().ToString());
				}
				else
				{
					this.SetHumanReadableText(this.GetCode());
				}
			}
		}
	}


// ITF-14 (and DUN-14). Ported from part 007.
internal sealed class Itf14Symbol : Interleaved2of5Symbol
{
    private BarcodeComponent startMark;

    private BarcodeComponent stopMark;

    protected override void
    WriteEntries()
    {
        string s = null;
        char c = '\0';
        int i = 0;
        try
        {
            // The check digit is always appended here, whatever GetShowBorder says.
            i = getUCCDigit();
            c = char.Parse(i.ToString(CultureInfo.InvariantCulture));
            s = base.GetCode() + c.ToString();
        }
        catch (Exception)
        {
            throw;
        }
        AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));
        // Each pair reads s[i2 + 1], so s needs an even length. For example, 13 digits plus the
        // check digit make 14.
        for (int i2 = 0; i2 < s.Length; i2 += 2)
        {
            string text = (string)byteTable[s[i2]];
            string text2 = (string)byteTable[s[i2 + 1]];
            for (int j = 0; j < 5; j++)
            {
                char c2 = text[j];
                AddPattern(c2.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460770824));
                c2 = text2[j];
                AddPattern(c2.ToString(CultureInfo.InvariantCulture), ResourceStrings2.GetString(1460780090));
            }
        }
        AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));
        if (GetShowCaption())
        {
            // The caption groups s as 1, 2, 5 and 5 characters followed by the rest, with a
            // separator between groups. For 14 characters that gives 1-2-5-5-1.
            SetHumanReadableText(s[0] + ResourceStrings2.GetString(1460771115) + s.Substring(1, 2) + ResourceStrings2.GetString(1460771115) + s.Substring(3, 5) + ResourceStrings2.GetString(1460771115) + s.Substring(8, 5) + ResourceStrings2.GetString(1460771115) + s.Substring(13));
        }
    }

    public
    override string
    GetCode()
    {
        return base.GetCode();
    }

    public
    override void
    SetValue(string value)
    {
        // Only values matching the resource pattern are stored; anything else throws 11000.
        if (Regex.IsMatch(value, ResourceStrings2.GetString(1460786730)))
        {
            base.SetValue(value);
            return;
        }
        throw new BarcodeException(11000);
    }

    public BarcodeComponent GetPrimaryBarcode()
    {
        return startMark;
    }

    public void SetPrimaryBarcode(BarcodeComponent value)
    {
        startMark = value;
    }

    public BarcodeComponent GetSecondaryBarcode()
    {
        return stopMark;
    }

    public void SetSecondaryBarcode(BarcodeComponent value)
    {
        stopMark = value;
    }
}
