/*
 * Draws a Pharmacode from an integer between 3 and 131070 that is not listed in PatternTable.
 * encodeValues turns the number into a string of narrow-bar, wide-bar and gap symbols kept in
 * bOut. EncodeBars then reads bOut backwards and gives each symbol, with its set width, to
 * AddToModuleSequence, so encodeValues must run first on each call.
 */
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class PharmacodeBarcode : BarcodeBase
{
    /// <summary>
    /// IsValidValue rejects any text that IndexOfItem finds in this table.
    /// </summary>
    internal static string[] PatternTable = {ResourceStrings.GetString(-1709360399), ResourceStrings.GetString(-1709364694),
        ResourceStrings.GetString(-1709364718), ResourceStrings.GetString(-1709347394), ResourceStrings.GetString(-1709347417),
        ResourceStrings.GetString(-1709347440), ResourceStrings.GetString(-1709347431), ResourceStrings.GetString(-1709360609),
        ResourceStrings.GetString(-1709347454), ResourceStrings.GetString(-1709347445), ResourceStrings.GetString(-1709347723),
        ResourceStrings.GetString(-1709347713), ResourceStrings.GetString(-1709347735), ResourceStrings.GetString(-1709347757),
        ResourceStrings.GetString(-1709347747), ResourceStrings.GetString(-1709347769), ResourceStrings.GetString(-1709347790),
        ResourceStrings.GetString(-1709347779), ResourceStrings.GetString(-1709347800), ResourceStrings.GetString(-1709347821),
        ResourceStrings.GetString(-1709347810), ResourceStrings.GetString(-1709347831), ResourceStrings.GetString(-1709347596),
        ResourceStrings.GetString(-1709347585), ResourceStrings.GetString(-1709347605), ResourceStrings.GetString(-1709347625),
        ResourceStrings.GetString(-1709347645), ResourceStrings.GetString(-1709347633), ResourceStrings.GetString(-1709347653),
        ResourceStrings.GetString(-1709347673)};

    /// <summary>
    /// Default widths for narrow bars, wide bars and gaps, read through the getters for each
    /// module.
    /// </summary>
    private double _BarThin = 0.02f;
    private double _BarThick = 0.06f;
    private double _BarSpace = 0.04f;
    /// <summary>
    /// Holds the last encodeValues result with the least significant bar first and '0' between
    /// bars.
    /// </summary>
    private string bOut = string.Empty;

    public double GetNarrowBarWidth()
    {
        return _BarThin;
    }

    public void SetNarrowBarWidth(double value)
    {
        _BarThin = value;
    }

    public double GetWideBarWidth()
    {
        return _BarThick;
    }

    public void SetWideBarWidth(double value)
    {
        _BarThick = value;
    }

    public double GetGapWidth()
    {
        return _BarSpace;
    }

    public void SetGapWidth(double value)
    {
        _BarSpace = value;
    }

    internal override void Validate()
    {
        if (GetTextToEncode() == null || GetTextToEncode().Length == 0) throw new BarcodeException(10000); //EMPTY_STRING_ERR

        if (!IsValidValue(GetTextToEncode()))
            throw new BarcodeException(11000); //INVALID_BARCODE_VALUE

        base.Validate();
        EncodeBars();
    }

    public bool IsValidValue(string value)
    {
        try
        {
            // int.Parse throws on non-numeric text or on values beyond Int32, and the catch turns
            // that into false.
            int number = int.Parse(value);

            if (number < 3 || number > 131070)
                return false;

            if (IndexOfItem(PatternTable, value) > -1)
                return false;

            return true;
        }
        catch
        {
            return false;
        }
    }

    protected void EncodeBars()
    {   
        encodeValues(GetTextToEncode());

        // Reading backwards puts the most significant bar first. For 10, bOut is "20201" and is
        // drawn as narrow, gap, wide, gap, wide: from the right the bars weigh 2, 4 and 4, which
        // sum to 10.
        for (int i = bOut.Length - 1; i >= 0; i--)
        {
            double width;
            bool bar;

            char c = bOut[i];

            if (c == '1')
            {
                width = GetNarrowBarWidth();
                bar = true;
            }
            else if (c == '2')
            {
                width = GetWideBarWidth();
                bar = true;
            }
            else
            {
                width = GetGapWidth();
                bar = false;
            }
            
            AddToModuleSequence(bar, width);
        }

        if (GetValueWithin())
        {
            SetTextWithin(GetTextToEncode());
        }
    }

    private void encodeValues(string vin)
    {
        int int2b = int.Parse(vin);

        // Repeats the range check because EncodeBars can be called without IsValidValue, and
        // non-numeric text throws from int.Parse here.
        if (int2b < 3 || int2b > 131070)
        {
            throw new BarcodeException(11000);
        }

        System.Text.StringBuilder ostr = new System.Text.StringBuilder();
        int orem = 0;

        // Each pass adds '1' for an odd value or '2' for an even one, subtracts 1 or 2 and halves,
        // and adds a gap only if more bars follow. For 3 this gives "101", two narrow bars.
        while (int2b > 0)
        {
            if (int2b % 2 == 0)
            {
                ostr.Append('2');
                orem = 2;
            }
            else
            {
                ostr.Append('1');
                orem = 1;
            }
            int2b = (int2b - orem) / 2;
            if (int2b > 0)
            {
                ostr.Append('0');
            }
        }

        bOut = ostr.ToString();
    }


}
