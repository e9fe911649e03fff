using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Drawing.Design;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Draws one bar per content character, with caller-set heights and spacing.
/// </summary>
internal sealed class WidthBarcode : BarcodeBase
{
    internal static string ValidationPattern = ResourceStrings.GetString(-1988581934);

    private double[] _BarWidths;
    private double[] _SpaceWidths;
    


    public WidthBarcode()
        : base()
    {
        // Guards are off by default for this symbol.
        SetShowGuards(false);
    }

    public double[] GetBarWidths()
    {
        return _BarWidths;
    }

    public void SetBarWidths(double[] value)
    {
        _BarWidths = value;
    }

    public double[] GetSpaceWidths()
    {
        return _SpaceWidths;
    }

    public void SetSpaceWidths(double[] value)
    {
        _SpaceWidths = value;
    }

    public override string GetContent()
    {
        return base.GetContent();
    }

    public override void SetContent(string value)
    {
        // Upper-casing happens before storage, so validation in ResetShapes sees upper-case text.
        base.SetContent(value.ToUpper());
    }

    public override bool IsDataValid()
    {
        return true;
    }

    internal override void ResetShapes()
    {
        if (GetContent() == null || GetContent().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        if (!IsValidFormat(GetContent()))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // Base shapes are reset before the bars are added, so a rebuild never stacks bars on old
        // ones.
        base.ResetShapes();
        BuildElements();
    }

    /// <summary>
    /// Validates the plain text
    /// </summary>
    /// <param name="TestData">The plain text to be tested</param>
    /// <returns></returns>
    public bool IsValidFormat(string TestData)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(TestData, ValidationPattern);
    }

    protected void BuildElements()
    {
        
        double _XPos = 0, _Width, _Height;

        _Height = 0;

        // GetBarHeight is used as the horizontal bar size, with 0.117 when it is not positive.
        _Width = (GetBarHeight() > 0) ? GetBarHeight() : 0.11699999999999999;

        //check data
        int n = GetContent().Length;

        // One slot per character; unset slots stay 0 and fall back to defaults below.
        double[] left = new double[n], right = new double[n];

        #region Setup bar widths (is checked against the valid barcode length)

        if (_BarWidths != null && _BarWidths.Length > 0)
        {

            //Copy the length in the user array until any length we have to process
            for (int i = 0; i < _BarWidths.Length; i++)
            {
                if (i < n)
                    left[i] = _BarWidths[i];
                else
                    break;
            }

            //If the valid length is longer than the user array then use the last value
            if (_BarWidths.Length < n)
            {
                // A short array is padded with its last value, e.g. widths {0.1, 0.2} with n = 4
                // give 0.1, 0.2, 0.2, 0.2.
                for (int i = _BarWidths.Length; i < n; i++)
                    left[i] = _BarWidths[_BarWidths.Length - 1];
            }

            
        }

        #endregion

        #region Setup space widths (is checked against the valid barcode length)

        if (_SpaceWidths != null && _SpaceWidths.Length > 0)
        {

            //Copy the length in the user array until any length we have to process
            for (int i = 0; i < _SpaceWidths.Length; i++)
            {
                if (i < n)
                    right[i] = _SpaceWidths[i];
                else
                    break;
            }

            //If the valid length is longer than the user array then use the last value
            if (_SpaceWidths.Length < n)
            {
                for (int i = _SpaceWidths.Length; i < n; i++)
                    right[i] = _SpaceWidths[_SpaceWidths.Length - 1];
            }

                            
        }


        #endregion

        for (int i = 0; i < n; i++)
        {

            // Non-positive entries fall back to 0.091.
            _Height = (left[i] > 0) ? left[i] : 0.091;

            GetShapes().GetBars().Add(new BarRectangle2(_XPos, 0, _Height, _Width));

            // Only an exact zero falls back to 0.125; negative spacing is applied as given and
            // moves the next bar left.
            _XPos += (right[i] != 0) ? right[i] : 0.125f;
        }

    }


    
}
