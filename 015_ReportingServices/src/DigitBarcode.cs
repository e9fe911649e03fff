/*
 * Encodes an eight-digit number as a Code 39 symbol. SetText stores the text and ValidateText
 * extracts the eight digits into a field. BuildBars then appends a check digit, turns the
 * nine-digit number into 30 bits and draws them as six Code 39 characters between asterisk start
 * and stop characters. The display text becomes "A" followed by the nine digits.
 */
using System;
using Neodynamic.ReportingServices;

internal sealed class DigitBarcode : Code39Barcode
{
    private string digits = string.Empty;

    public DigitBarcode()
    {
        SetIsReversed(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetText()
    {
        return base.GetText();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetText(string value)
    {
        // The base text is stored before validation runs, so a rejected value is already stored in
        // the base while digits keeps its previous value.
        base.SetText(value);
        ValidateText(value);
    }

    private void ValidateText(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        int length = value.Length;
        // Three lengths are accepted. Ten characters drop the first and last, nine drop a leading
        // "A" or else the last, and eight are used whole; the dropped characters are never
        // checked.
        if (length > 10 || length < 8)
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        string number;
        if (length == 10)
        {
            number = value.Substring(1, 8);
        }
        else if (length == 9)
        {
            number = value.StartsWith("A") ? value.Substring(1, 8) : value.Substring(0, 8);
        }
        else
        {
            number = value;
        }

        try
        {
            // Non-numeric text makes int.Parse throw, which is turned into CODE_NOT_VALID.
            int.Parse(number);
        }
        catch
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        digits = number;
    }

    private int ComputeCheckDigit(string number)
    {
        int result;
        try
        {
            // Digits at odd indexes are doubled and their digit sums taken, digits at even indexes
            // are added unchanged, and the result is the total mod 10. For example, 12345678 gives
            // 22 + 16 = 38, so the check digit is 8.
            int first = 2 * int.Parse(number[1].ToString());
            int second = 2 * int.Parse(number[3].ToString());
            int third = 2 * int.Parse(number[5].ToString());
            int fourth = 2 * int.Parse(number[7].ToString());
            int firstUnits = first % 10;
            int secondUnits = second % 10;
            int thirdUnits = third % 10;
            int fourthUnits = fourth % 10;
            int doubledSum = first / 10 + second / 10 + third / 10 + fourth / 10 + firstUnits + secondUnits + thirdUnits + fourthUnits;
            int plainSum = int.Parse(number[0].ToString()) + int.Parse(number[2].ToString()) + int.Parse(number[4].ToString()) + int.Parse(number[6].ToString());
            result = (doubledSum + plainSum) % 10;
        }
        catch
        {
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
        }

        return result;
    }

    private char ToCode39Char(string bits)
    {
        int value = Convert.ToInt32(bits, 2);
        if (value < 10)
        {
            return value.ToString()[0];
        }
        if (value >= 10 && value <= 12)
        {
            return (char)(value + 56);
        }
        if (value >= 13 && value <= 15)
        {
            return (char)(value + 57);
        }
        if (value >= 16 && value <= 20)
        {
            return (char)(value + 58);
        }
        return (char)(value + 59);
    }

    protected override void BuildBars()
    {
        AddPattern((string)PatternTable['*'], Code39Barcode.ModuleColors);
        // A narrow space module follows the start character and each data character.
        AddModule(false, GetModuleWidth());
        int index;
        string bits;
        int checkDigit = 0;
        try
        {
            // If SetText never succeeded, digits is empty, so the indexing fails and surfaces as
            // CHECKSUM_GEN_FAILED.
            checkDigit = ComputeCheckDigit(digits);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        string withCheck = digits + checkDigit.ToString();
        // Nine digits are at most 999,999,999, which fits an int and stays below 2^30, so the
        // padded string is exactly 30 bits, or six 5-bit groups.
        int value = int.Parse(withCheck);
        bits = Convert.ToString(value, 2).PadLeft(30, '0');
        for (index = 0; index < bits.Length; index += 5)
        {
            char symbol = ToCode39Char(bits.Substring(index, 5));
            AddPattern((string)PatternTable[symbol], Code39Barcode.ModuleColors);
            AddModule(false, GetModuleWidth());
        }

        SetResult("A" + withCheck);
        AddPattern((string)PatternTable['*'], Code39Barcode.ModuleColors);
    }
}
