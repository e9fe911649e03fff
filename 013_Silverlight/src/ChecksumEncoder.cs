/*
 * Encodes a digits-only string as a sequence of bar patterns with optional check digits. The
 * constructor fills a digit-to-pattern table. BuildBarcode validates the data, then
 * EncodeExpandedData emits a quiet zone, one pattern per data digit, any check digits and a
 * closing quiet zone. CalculateMod10 and CalculateMod11 produce the check digits, and the mode set
 * through SetChecksum picks how they are combined.
 */
using Neodynamic.Silverlight;

internal sealed class ChecksumEncoder : BarcodeBase
{
    /// <summary>
    /// Maps each character '0' to '9' to a seven-character pattern; any other key would throw on
    /// lookup, which the digits-only check in BuildBarcode prevents.
    /// </summary>
    System.Collections.Generic.Dictionary<char, string> patterns;
    /// <summary>
    /// Chooses the check-digit scheme that EncodeExpandedData applies when AddChecksum() is true.
    /// </summary>
    MsiChecksum checksum;

    // The start/stop pattern and the two element-colour strings are hidden strings of this part
    // that no file holds (README): reading them throws, like the StringTable lookups.
    static string STYLE_QUIETZONE { get { throw new System.NotSupportedException("Hidden string 'ChecksumEncoder.STYLE_QUIETZONE' (part 013) is not in the sources"); } }
    static string COLOR_SPACE { get { throw new System.NotSupportedException("Hidden string 'ChecksumEncoder.COLOR_SPACE' (part 013) is not in the sources"); } }
    static string PATTERN_DIGIT { get { throw new System.NotSupportedException("Hidden string 'ChecksumEncoder.PATTERN_DIGIT' (part 013) is not in the sources"); } }

    public ChecksumEncoder()
    {
        Init();
    }

    //Checksum

    public MsiChecksum GetChecksum()
    {
        return this.checksum;
    }

    public void SetChecksum(MsiChecksum value)
    {
        this.checksum = value;
    }

    /// <summary>
    /// Validation has to finish before EncodeExpandedData runs, because the encoder looks up the
    /// pattern table by each data character.
    /// </summary>
    internal override void BuildBarcode()
    {
        //checks if data is null
        if (Code() == null)
            throw new System.ArgumentException("Data cannot be empty.");

        //checks if data is numeric as required by this barcode symbology
        if ( !IsMatch(Code(), "^[0-9]+$") )
                throw new System.ArgumentException("Invalid Data. It must contains only digits.");

        //validate data
        base.BuildBarcode();

        //EXPAND
        EncodeExpandedData();
    }
    /// <summary>
    /// From the rightmost digit, every other digit is joined in its original order, doubled as one
    /// number, and the digits of the product are summed; the remaining digits are added directly.
    /// The result is what raises the total to a multiple of ten. For "1234": "24" doubled is 48,
    /// giving 12, plus 3 and 1 makes 16, so the check digit is 4. Null or empty input throws.
    /// </summary>
    public int CalculateMod10(string data)
    {
        if (data != null && data.Length > 0)
		{
            string s = string.Empty;
            bool odd=true;
            int sum = 0;

            for (int h = data.Length - 1; h >= 0; h--)
            {
                if (!odd)
                    sum += int.Parse(data[h].ToString());

                if (odd)
                    s = data[h].ToString() + s;

                odd = !odd;
            }

            long lsum = long.Parse(s) * 2;
            s = lsum.ToString();

            for (int h = s.Length - 1; h >= 0; h--)
            {
                sum += int.Parse(s[h].ToString());
            }

            int mod = sum % 10;
            if (mod != 0)
                mod = 10 - mod;

            return mod;
		}

        throw new System.Exception("Invalid barcode data.");
    }

    /// <summary>
    /// Weights the digits 2 to 7 from the right, restarting at 2, and returns the sum modulo 11, or
    /// -1 when that remainder is 10. For "1234": 8+9+8+5 = 30, giving 8.
    /// </summary>
    public int CalculateMod11(string data)
    {
        if (data != null && data.Length > 0)
        {
		
            int pond = 2;
            int sum = 0;

            for (int h = data.Length - 1; h >= 0; h--)
            {

                sum += int.Parse(data[h].ToString()) * pond;

                pond++;
                if (pond > 7)
                    pond = 2;
            }

            int mod = sum % 11;
            if (mod == 10)
                return -1;

            return mod;
        }
        throw new System.Exception("Invalid barcode data.");
    }

    protected void EncodeExpandedData()
    {
        //Encode Normal Structure
        AddPattern(STYLE_QUIETZONE, COLOR_SPACE);

        for (int i = 0; i < Code().Length; i++)
        {
            AddPattern(patterns[Code()[i]], PATTERN_DIGIT );
        }

        //Checksum
        if (AddChecksum())
        {
            try
            {
                string s = string.Empty;
                int cs = -1;

                // If the mode matches none of the branches, s stays empty and no check digit is
                // encoded.
                if (GetChecksum() == MsiChecksum.OneMod10)
                {
                    cs = this.CalculateMod10(Code());
                    s = cs.ToString();
                }

                else if (GetChecksum() == MsiChecksum.TwoMod10)
                {
                    s = CalculateMod10(Code()).ToString();
                    // The second Mod 10 digit is computed over the data followed by the first one.
                    cs = CalculateMod10(Code() + s);
                    s += cs.ToString();
                }
                else if (GetChecksum() == MsiChecksum.Mod11AndMod10)
                {
                    cs = CalculateMod11(Code());
                    // A -1 result leaves s empty, so only the Mod 10 digit over the data is
                    // appended.
                    if (cs > -1)
                        s = cs.ToString();
                    cs = CalculateMod10(Code() + s);
                    s += cs.ToString();
                }

                //Encode Checksum
                for (int i = 0; i < s.Length; i++)
                {
                    AddPattern(patterns[s[i]], PATTERN_DIGIT );
                }
                SetChecksum(s);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        //Encode Normal Structure
        AddPattern(STYLE_QUIETZONE, COLOR_SPACE );

        // The text line is added only when DisplayCode() is true, and the check digits are
        // appended only when DisplayChecksum() is set.
        if (DisplayCode())
        {
            if (AddChecksum() && DisplayChecksum())
                SetDisplayText(this.Code() + base.GetChecksum());
            else
                SetDisplayText(this.Code());
        }
    } 
    
    void Init()
    {
         patterns = new System.Collections.Generic.Dictionary<char, string>();

         patterns.Add('0', "0001101");
         patterns.Add('1', "0011001");
         patterns.Add('2', "0010011");
         patterns.Add('3', "0111101");
         patterns.Add('4', "0100011");
         patterns.Add('5', "0110001");
         patterns.Add('6', "0101111");
         patterns.Add('7', "0111011");
         patterns.Add('8', "0110111");
         patterns.Add('9', "0001011");
    }
}
