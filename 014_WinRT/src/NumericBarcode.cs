using System;
using System.Text.RegularExpressions;
using System.Text;

/// <summary>
/// Places one bar per character, with a separate width and advance available for each.
/// </summary>
internal sealed class NumericBarcode : BarcodeBase
{
    public NumericBarcode()
    {
        this.ShowGuard(false);
    }
    internal static string validationPattern = ResourceStrings.GetString(1721532215);

    double[] _xDims = null;
    /// <summary>
    /// Gets or sets the horizontal advance for each character in the barcode.
    /// <para>If the value assigned is an array with less items than the barcode code's length, the last value of the array is cloned to the remaining.</para>
    /// </summary>
    public double[] Widths
    {
        get { return _xDims; }
        set { _xDims = value; }
    }

    double[] _yDims = null;
    /// <summary>
    /// Gets or sets the bar size for each character in the barcode.
    /// <para>If the value assigned is an array with less items than the barcode code's length, the last value of the array is cloned to the remaining.</para>
    /// </summary>
    public double[] Heights
    {
        get { return _yDims; }
        set { _yDims = value; }
    }

    /// <summary>
    /// Gets or sets the data to encode in the barcode. Each character is converted to uppercase. 
    /// </summary> 
    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        // A null value throws NullReferenceException from ToUpper.
        base.Content(value.ToUpper());
    }

    internal override void Build()
    {
        if (Content() == null && Content().Length == 0)
            throw new ArgumentException(ResourceStrings.GetString(1721518272));
        if (!IsValid(Content()))
            throw new ArgumentException(ResourceStrings.GetString(1721518253));

        base.Build();
        BuildBars();
    }

    /// <summary>
    /// Checks whether the data matches the allowed pattern.
    /// </summary>
    /// <param name="strData">The value to check</param>
    /// <returns>True/False, true if the data is valid false otherwise</returns>
    public bool IsValid(string strData)
    {
        return Regex.IsMatch(strData, validationPattern);
    }

    protected void BuildBars()
    {
        int nI, codesLength;
        double[] xDims;
        int xDimLen;
        double[] yDims;
        double xpos = 0;
        // A non-positive Height falls back to 11.232 for every bar.
        double height = (Height() > 0 ? Height() : 11.232);
        codesLength = Content().Length;
        xDims = new double[codesLength];
        // Copies the per-character advances, extra entries being ignored and the last one
        // repeating for any shortfall. Example: {10, 14} for four characters gives 10,14,14,14.
        if (this._xDims != null && _xDims.Length > 0)
        {
            for (nI = 0; nI < _xDims.Length; ++nI)
            {
                if (nI < codesLength)
                {
                    xDims[nI] = this._xDims[nI];
                }

            }
            if (_xDims.Length < codesLength)
            {
                for (nI = _xDims.Length; nI < codesLength; ++nI)
                {
                    xDims[nI] = this._xDims[this._xDims.Length - 1];
                }
            }
        }
        xDimLen = xDims.Length;
        yDims = new double[codesLength];
        if (this._yDims != null && this._yDims.Length > 0)
        {
            for (nI = 0; nI < this._yDims.Length; ++nI)
            {
                if (nI < codesLength)
                {
                    yDims[nI] = this._yDims[nI];
                }
            }
            if (_yDims.Length < codesLength)
            {
                for (nI = this._yDims.Length; nI < codesLength; ++nI)
                {
                    yDims[nI] = this._yDims[_yDims.Length - 1];
                }
            }
        }


        // The per-character size is passed as the element's width and the common height as its
        // height. A zero or negative size becomes 8.736 and a zero advance becomes 12.
        for (nI = 0; nI < codesLength; ++nI)
        {
            var currHeight = (yDims[nI] > 0 ? yDims[nI] : 8.736);
            GetBars().GetBars().Add(new ElementBounds(xpos, 0, currHeight, height));
            xpos += (xDims[nI] != 0 ? xDims[nI] : 12);
        }
    }
    public override bool HasChecksum()
    {
        return true;
    }
}
