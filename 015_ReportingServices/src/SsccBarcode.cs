/*
 * Accepts exactly 18 digits for Code 128 set C rendering. When the check display is on, it shows
 * them in dotted groups.
 */
#region Imports

using Neodynamic.ReportingServices;

#endregion //Imports

internal sealed class SsccBarcode : Code128Barcode
{

    #region Fields

    private string _data = string.Empty;
    #endregion //Fields

    #region Constructors
    public SsccBarcode()
    {
        // Set C carries digits in pairs, which suits the all-digit text that SetText allows.
        SetIsReversed(true);
        SetSymbology(Code128.C);
    }
    #endregion //Constructors

    #region Methods

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (IsMatchPattern(value, @"^\d{18}$"))
        {
            _data = value;
            base.SetText(value);
            return;
        }
        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected override void Render()
    {
        base.Render();

        if (GetShowCheck())
        {
            // The groups are 2, 2, 6 and 8 digits, e.g. 001234567890123456 shows as
            // 00.12.345678.90123456.
            string display = _data.Substring(0, 2) + "." + _data.Substring(2, 2) + "." + _data.Substring(4, 6) + "." + _data.Substring(10);
            SetResult(display);
        }
    }

    #endregion //Methods
}
