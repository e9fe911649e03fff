/// <summary>
/// Code 128 set C barcode for 19- or 20-digit numbers. SetText accepts only those lengths, appends
/// a GS1 check digit to 19 digits so that set C always gets an even count, and stores the result in
/// _code. Render draws through the base and, with ShowCheck on, replaces the caption with _code in
/// groups of four, e.g. "1234 5678 9012 3456 7890".
/// </summary>
internal sealed class SerialNumberBarcode : Code128Barcode
{
    private string _code = string.Empty;

    public SerialNumberBarcode()
    {
        SetIsReversed(true);
        SetSymbology(Neodynamic.ReportingServices.Code128.C);
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        if (IsMatchPattern(value, "^(\\d{19}|\\d{20})$"))
        {
            if (value.Length == 19)
            {
                _code = value + CalcGs1Checksum(value).ToString();
            }
            else
            {
                _code = value;
            }
            base.SetText(_code);
            return;
        }
        throw new Neodynamic.ReportingServices.BarcodeException(Neodynamic.ReportingServices.BarcodeException.CODE_NOT_VALID);
    }

    protected override void Render()
    {
        base.Render();
        if (GetShowCheck())
        {
            string[] parts = new string[9];
            parts[0] = _code.Substring(0, 4);
            parts[1] = " ";
            parts[2] = _code.Substring(4, 4);
            parts[3] = " ";
            parts[4] = _code.Substring(8, 4);
            parts[5] = " ";
            parts[6] = _code.Substring(12, 4);
            parts[7] = " ";
            parts[8] = _code.Substring(16);
            SetResult(string.Concat(parts));
        }
    }
}
