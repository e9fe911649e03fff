/*
 * Encodes MSI barcodes. The constructor fills a digit-to-pattern table. Build checks the content
 * against a pattern, runs base.Build and then EncodeWithChecksum. That method appends a start
 * pattern and one pattern per content digit. When Inverted() is true it also adds check digits in
 * the mode stored by SetChecksumMode, then appends the stop pattern and sets the caption.
 * Caption(string) computes a mod 10 digit, and ComputeWeightedMod11 computes a mod 11 digit.
 */
using System;
using System.Collections.Generic;
using Neodynamic.WinRT;

internal sealed class MsiBarcode : BarcodeBase
{
    public MsiBarcode()
    {
        this.InitializeBinaries();
    }

    private static String _patternStyle = ResourceStrings.GetString(1721519724);
    private static String _regExMsi = ResourceStrings.GetString(1721521519);
    /// <summary>
    /// Maps '0' to '9' to their bar patterns. It is filled once in the constructor, and a character
    /// outside that range throws KeyNotFoundException on lookup.
    /// </summary>
    private Dictionary<char, String> _Binaries;
    private MsiChecksum _checksumType;

    /// <summary>
    /// Returns the mode stored by SetChecksumMode, which is default(MsiChecksum) until that method
    /// is called. EncodeWithChecksum picks its check-digit scheme through this method.
    /// </summary>
    public new MsiChecksum Caption()
    {
        return _checksumType;
    }

    public void SetChecksumMode(MsiChecksum checksumType)
    {
        _checksumType = checksumType;
    }

    
    internal override void Build()
    { 
        if (base.Content() == null && base.Content().Length == 0)
        {
            throw new ArgumentException(ResourceStrings.GetString(1721518272));
        }
        // Content is checked here, before any _Binaries lookup in EncodeWithChecksum.
        if (!BarcodeBase.IsMatch(base.Content(), _regExMsi))
        {
            throw new ArgumentException(ResourceStrings.GetString(1721518253));
        }

        base.Build();
        
        EncodeWithChecksum();
    }

    /// <summary>
    /// Joins the digits in odd positions from the right, doubles that number, and adds its digits
    /// to the digits in even positions. For "1234": the odd digits give "24", which doubles to 48,
    /// so the sum is 8+4+3+1=16 and the result is 10-6=4. Any non-digit throws FormatException.
    /// </summary>
    public new int Caption(string number)
    {
        if (number != null && number.Length > 0)
        {
            string clean_number = string.Empty;
            bool isOdd = true;
            int sum = 0;

            for (int i = number.Length - 1; i >= 0; i--)
            {
                if (!isOdd)
                    sum += int.Parse(number[i].ToString(), System.Globalization.CultureInfo.InvariantCulture);

                if (isOdd)
                {
                    Char ch = number[i];
                    clean_number = ch.ToString() + clean_number;
                }

                isOdd = !isOdd;
            }

            // Throws OverflowException if the joined digits exceed the range of long.
            long nNumber = long.Parse(clean_number, System.Globalization.CultureInfo.InvariantCulture) * 2;
            clean_number = nNumber.ToString();

            for (int i = clean_number.Length - 1; i >= 0; i--)
            {
                sum += int.Parse(clean_number[i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }

            int result = sum % 10;

            if (result != 0)
                result = 10 - result;

            return result;
        }

        throw new Exception(ResourceStrings.GetString(1721519804));
    }

    /// <summary>
    /// Weights run 2 to 7 from the right and then repeat. For "1234" the sum is 4*2+3*3+2*4+1*5=30,
    /// and 30 % 11 is 8.
    /// </summary>
    public int ComputeWeightedMod11(string number)
    {
        if (number != null && number.Length > 0)
        {
            int weight = 2;
            int sum = 0;


            for (int i = number.Length - 1; i >= 0; i--)
            {
                sum += int.Parse(number[i].ToString(), System.Globalization.CultureInfo.InvariantCulture) * weight;
                weight += 1;

                if (weight > 7)
                    weight = 2;
            }

            int result = sum % 11;

            if (result == 10)
            {
                //10 denotes a dash (-) so -1 will be returned
                return -1;
            }

            return result;
        }

        throw new Exception(ResourceStrings.GetString(1721519804));
    }


    private void InitializeBinaries()
    { 
        _Binaries = new Dictionary<char, String>();

        _Binaries.Add('0', ResourceStrings.GetString(1721532415));

        _Binaries.Add('1', ResourceStrings.GetString(1721532396));

        _Binaries.Add('2', ResourceStrings.GetString(1721532317));

        _Binaries.Add('3', ResourceStrings.GetString(1721532298));

        _Binaries.Add('4', ResourceStrings.GetString(1721532347));

        _Binaries.Add('5', ResourceStrings.GetString(1721532328));

        _Binaries.Add('6', ResourceStrings.GetString(1721531993));

        _Binaries.Add('7', ResourceStrings.GetString(1721531990));

        _Binaries.Add('8', ResourceStrings.GetString(1721531975));

        _Binaries.Add('9', ResourceStrings.GetString(1721532020));
    }

    protected void EncodeWithChecksum()
    { 
        AppendPattern(ResourceStrings.GetString(1721532371), ResourceStrings.GetString(1721532362));

        for (int i = 0; i < Content().Length; i++)
        {
            AppendPattern(_Binaries[Content()[i]], _patternStyle);
        }

        // For content "1234", OneMod10 gives "4". TwoMod10 gives "48", because its second digit is
        // computed over "12344". Mod11AndMod10 gives "89", because its mod 10 digit is computed
        // over "12348". Any other mode leaves chksum empty.
        if (Inverted() == true)
        {
            try
            {
                string chksum = string.Empty;

                int pNum = -1;

                if (Caption() == MsiChecksum.OneMod10)
                {//the i calculate is opt to group "mod 10"
                    pNum = Caption(Content());
                    chksum = pNum.ToString();
                }
                else if (Caption() == MsiChecksum.TwoMod10)
                {//the i calculate is opt to group "two mod 10"
                    chksum = Caption(Content()).ToString();

                    pNum = Caption(Content() + chksum);
                    chksum += pNum.ToString();
                }
                else if (Caption() == MsiChecksum.Mod11AndMod10)
                {//the i calculate is opt to group "mod 11 and mod 10"
                    pNum = ComputeWeightedMod11(Content());

                    // When the mod 11 result is -1, no mod 11 digit is added, and only the mod 10
                    // digit of the content is appended.
                    if (pNum > -1)
                    {
                        chksum = pNum.ToString();
                    }

                    pNum = Caption(Content() + chksum);
                    chksum += pNum.ToString();
                }

                for (int i = 0; i < chksum.Length; i++)
                {
                    AppendPattern(_Binaries[chksum[i]], _patternStyle);
                }

                // Tag keeps the check digits, or an empty string, so the caption below can show
                // them after the content.
                base.Tag(chksum);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        AppendPattern(ResourceStrings.GetString(1721532357), ResourceStrings.GetString(1721521537));

        //Add readable text
        if (ShowGuard())
        {
            if (Inverted() == true && ShowDigits() == true)
            {
                base.Caption(Content() + Tag().ToString());
            }
            else
            {
                base.Caption(Content());
            }
        }
    }
}
