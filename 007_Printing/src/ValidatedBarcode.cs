/*
 * Builds a Code 32 barcode on top of Code39Encoder. SetBarcodeData reduces the input to eight
 * digits in _text. InitTechFist later appends a mod-10 check digit, rewrites the nine-digit number
 * as six base-32 symbols, and draws each symbol's Code 39 pattern between asterisk start and stop
 * characters. _text is the only state the two calls share, so data must be set first, or the
 * checksum fails on an empty string.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class ValidatedBarcode : Code39Encoder
{
    private string _text = String.Empty;

    public ValidatedBarcode()//constructor
    {
        SetShowLabel(true);
    }

    public override string GetBarcodeData()
    {
        return base.GetBarcodeData();
    }

    public override void SetBarcodeData(string value)
    {
        // The base value is stored before validation, so a rejected value still reaches the base
        // while _text keeps its previous digits.
        base.SetBarcodeData(value);
        SetText(value);
    }

    private void SetText(string value)
    {
        if ((string.IsNullOrEmpty(value)))
            throw new BarcodeException((int)BarcodeExceptionCode.InvalidBarcodeData);

        int c = value.Length;//digits without checksum

        if (c > 10 || c < 8)
            throw new BarcodeException((int)BarcodeExceptionCode.InvalidCode32Text);

        string text;
        // For example, "0123456789" gives "12345678", "012345678" drops its leading zero, and
        // "123456789" keeps its first eight digits.
        if (c == 10)
            text = value.Substring(1, 8);
        else if (c == 9)
            text = value.StartsWith("0") ? value.Substring(1, 8) : value.Substring(0, 8);
        else //8
            text = value;

        try
        {
            Int32.Parse(text);//check if there is a valid numeric value
        }
        catch
        {
            throw new BarcodeException((int)BarcodeExceptionCode.InvalidCode32Text);
        }

        _text = text;
    }

    /// <summary>
    /// Digits at odd indexes are doubled and their digit sums added, and even-index digits are
    /// added as is. For "12345678", 4, 8, 12 and 16 give 22, plus 1+3+5+7=16 makes 38, so the check
    /// digit is 8.
    /// </summary>
    private int CalculateChecksum(string barcodeText)
    {
        try
        {
            char c;

            int k01 = 2 * Int32.Parse(barcodeText[1].ToString());
            int k02 = 2 * Int32.Parse(barcodeText[3].ToString());
            int k03 = 2 * Int32.Parse(barcodeText[5].ToString());
            int k04 = 2 * Int32.Parse(barcodeText[7].ToString());

            int j01 = k01 % 10;
            int j02 = k02 % 10;
            int j03= k03 % 10;
            int j04 = k04 % 10;

            int step1 = k01 / 10 + k02 / 10 + k03 / 10 + k04 / 10 + j01 + j02 + j03 + j04;

            c = barcodeText[0];
            int j07 = Int32.Parse(c.ToString());
            c = barcodeText[2];
            int j08 = Int32.Parse(c.ToString());
            c = barcodeText[4];
            int j09 = Int32.Parse(c.ToString());
            c = barcodeText[6];
            int j10 = Int32.Parse(c.ToString());

            int step2 = j07 + j08 + j09 + j10;

            return (step1 + step2) % 10;
        }
        catch
        {
            throw new BarcodeException((int)BarcodeExceptionCode.ErrorCalculatingChecksumForCode32);
        }
        
    }

    private char BinaryToSymbol(string barcodeBinaryString)
    {
        int j05 = Convert.ToInt32(barcodeBinaryString, 2);

        if (j05 < 10)
        {
            return j05.ToString()[0];
        }
        else if (j05 >= 10 && j05 <= 12)//A-B-C
        {
            return (char)(j05 + 56);
        }
        else if (j05 >= 13 && j05 <= 15)//D-E-F
        {
            return (char)(j05 + 57);
        }
        else if (j05 >= 16 && j05 <= 20)//G-H-J-K-L
        {
            return (char)(j05 + 58);
        }
        else
            return (char)(j05 + 59);

    }

    override protected void InitTechFist()
    {
        //Start Character 
        AddPattern((string)EncodingTable['*'], Code39Encoder.SpacerPattern);
        AddBar(false, GetModuleWidth());

        //Data 
        int checkDigit = 0;
        try
        {
            checkDigit = CalculateChecksum(_text);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        
        // The check digit is appended to a copy, so _text keeps its eight digits for later builds.
        string text = _text + checkDigit.ToString();

        // Nine digits are at most 999,999,999, which is below 2^30, so thirty bits split into six
        // five-bit base-32 symbols.
        string j04 = Convert.ToString(Int32.Parse(text), 2).PadLeft(30, '0');
        for (int index = 0; index < j04.Length; index += 5)
        {
            char j00 = BinaryToSymbol(j04.Substring(index, 5));

            AddPattern((string)EncodingTable[j00], Code39Encoder.SpacerPattern);
            AddBar(false, GetModuleWidth());
        }

        
        //Human Readable and Stop Chars
        SetCaption(ResourceStrings2.GetString(1460768383) + text);
        AddPattern((string)EncodingTable['*'], Code39Encoder.SpacerPattern);
    }
}
