/*
 * Encodes an integer as a one-track Pharmacode: a run of narrow and wide bars separated by spaces.
 * InitializeLayout checks that the data is present and valid, lets the base set up the layout,
 * then calls DoEncode. DoEncode has CalcBarcodes turn the number into a digit string in _barcode,
 * then adds one bar per digit, reading that string backwards. Bar and space widths come from the
 * three ratio fields, which the setters can change before layout.
 */
#pragma warning disable
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class PharmacodeBarcode : BarcodeSymbology2
{
    /// <summary>
    /// Widths passed to AddBar for narrow bars, wide bars and spaces respectively.
    /// </summary>
    double _narrowBarRatio = 0.02f;
    double _wideBarRatio = 0.06f;
    double _spaceRatio = 0.04f;

    string _barcode = string.Empty;

    public PharmacodeBarcode() : base()
    {
    }

    /// <summary>
    /// Thirty resource strings; IsValidInput rejects any code equal to one of them, even inside the
    /// numeric range.
    /// </summary>
    internal static string[] ValidValues = new string[] {
        ResourceStrings2.GetString(1460771107),
        ResourceStrings2.GetString(1460767093),
        ResourceStrings2.GetString(1460767101),
        ResourceStrings2.GetString(1460792866),
        ResourceStrings2.GetString(1460792875),
        ResourceStrings2.GetString(1460792880),
        ResourceStrings2.GetString(1460792889),
        ResourceStrings2.GetString(1460771157),
        ResourceStrings2.GetString(1460792846),
        ResourceStrings2.GetString(1460792855),
        ResourceStrings2.GetString(1460792861),
        ResourceStrings2.GetString(1460792803),
        ResourceStrings2.GetString(1460792809),
        ResourceStrings2.GetString(1460792831),
        ResourceStrings2.GetString(1460792773),
        ResourceStrings2.GetString(1460792779),
        ResourceStrings2.GetString(1460792798),
        ResourceStrings2.GetString(1460792741),
        ResourceStrings2.GetString(1460792744),
        ResourceStrings2.GetString(1460792767),
        ResourceStrings2.GetString(1460792706),
        ResourceStrings2.GetString(1460792713),
        ResourceStrings2.GetString(1460792732),
        ResourceStrings2.GetString(1460792675),
        ResourceStrings2.GetString(1460792695),
        ResourceStrings2.GetString(1460792699),
        ResourceStrings2.GetString(1460792655),
        ResourceStrings2.GetString(1460792659),
        ResourceStrings2.GetString(1460792615),
        ResourceStrings2.GetString(1460792619)
    };

    /// <summary>
    /// Gets the narrow bar ratio.
    /// </summary>
    public double GetNarrowBarRatio()
    {
        return this._narrowBarRatio;
    }

    /// <summary>
    /// Sets the narrow bar ratio.
    /// </summary>
    public void SetNarrowBarRatio(double value)
    {
        this._narrowBarRatio = value;
    }

    /// <summary>
    /// Gets the wide bar ratio.
    /// </summary>
    public double GetWideBarRatio()
    {
        return this._wideBarRatio;
    }

    /// <summary>
    /// Sets the wide bar ratio.
    /// </summary>
    public void SetWideBarRatio(double value)
    {
        this._wideBarRatio = value;
    }

    /// <summary>
    /// Gets the space ratio.
    /// </summary>
    public double GetSpaceRatio()
    {
        return this._spaceRatio;
    }

    /// <summary>
    /// Sets the space ratio.
    /// </summary>
    public void SetSpaceRatio(double value)
    {
        this._spaceRatio = value;
    }

    internal override void InitializeLayout()
    {
        // Empty data throws 10000; data failing IsValidInput throws 11000.
        if (this.GetBarcodeData() == null || this.GetBarcodeData().Length == 0)
            throw new BarcodeException(10000);

        if (!IsValidInput(this.GetBarcodeData()))
            throw new BarcodeException(11000);

        base.InitializeLayout();

        this.DoEncode();

    }

    /// <summary>
    /// Validates if Barcode input is valid.
    /// </summary>
    /// <returns>TRUE if input is valid for the type of barcode; otherwise FALSE.</returns>
    public bool IsValidInput(string code)
    {
        try
        {
            // Non-numeric, empty or overflowing text makes Parse throw, which the catch turns into
            // false.
            int numOfChars = Int32.Parse(code);

            //check min-max code
            if (numOfChars < 3 || numOfChars > 131070)
                return false;

            if (BarcodeSymbology2.IndexOf2(PharmacodeBarcode.ValidValues, code) > -1)
                return false;
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Encodes the barcode.
    /// </summary>
    protected void DoEncode()
    {
        this.CalcBarcodes(this.GetBarcodeData());//to encode

        // CalcBarcodes writes the lowest-value bar first, so walking from the end draws the
        // highest-value bar first; '0' digits become spaces.
        for (int n = this._barcode.Length - 1; n >= 0; n--)
        {
            char barcodeBitV = this._barcode[n];
            double w;
            bool isOne;
            if (barcodeBitV == '1')
            {
                w = this.GetNarrowBarRatio();
                isOne = true;
            }
            else if (barcodeBitV == '2')
            {
                w = this.GetWideBarRatio();
                isOne = true;
            }
            else
            {
                w = this.GetSpaceRatio();
                isOne = false;
            }

            this.AddBar(isOne, w);

        }

        // With checksum on, the caption shows the number as entered.
        if (this.GetUseChecksum())
            this.SetCaption(this.GetBarcodeData());

    }

    private void CalcBarcodes(string code)
    {
        //only values in the range 3 to 131070 are accepted
        int nVal = Int32.Parse(code);

        // 131070 is the largest value 16 bars hold: it reduces 131070, 65534, ... 2, 0, taking the
        // even branch each time and giving 16 wide bars.
        if (nVal < 3 || nVal > 131070)
            throw new BarcodeException(11000);

        StringBuilder tempBarcode = new StringBuilder();
        // Each pass takes the lowest bar: an even x takes a wide bar worth 2, an odd x a narrow
        // bar worth 1, then the rest is halved. Example 10: even gives '2' and x=4; even gives '2'
        // and x=1; odd gives '1' and x=0, so "20201" is stored and drawn as narrow, wide, wide.
        for (int x = nVal; x > 0;)
        {
            int val;
            if (x % 2 == 0)
            {
                tempBarcode.Append('2');
                val = 2;
            }
            else
            {
                tempBarcode.Append('1');
                val = 1;
            }

            x = (x - val) / 2;
            // The separator goes only between bars, so the string never ends in '0'.
            if (x > 0)
                tempBarcode.Append('0');
        }

        this._barcode = tempBarcode.ToString();
    }
}
#pragma warning restore
