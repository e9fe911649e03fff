/*
 * Uppercases and validates a value, then at render time rebuilds it with two marker characters and
 * a separator for automatic-subset Code 128, and labels it with a 16-character slice. DecodeToInt
 * separately maps a 15-character code, or the last 15 characters of a 23-character one, to digits
 * and returns their GS1 check digit.
 */
using System;
using System.Text;
using System.Drawing.Design;
using System.Xml.Serialization;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class ShippingCodeBarcode : Code128Encoder
{

    internal static string ValidationPattern = ResourceStrings.GetString(-1988563953);

    private string _Data = string.Empty;

    public ShippingCodeBarcode()
        : base()
            {
            }

    public override string GetContent()
    {
        return base.GetContent();
    }

    public override void SetContent(string value)
    {
        _Data = value.ToUpperInvariant();
        if (!BarcodeBase.IsMatchPattern(_Data, ValidationPattern))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // The original casing goes to base here, but RenderBars replaces the base content with the
        // uppercased _Data.
        base.SetContent(value);
    }

    protected override void RenderBars()
    {
        SetInverted(true);

        char separator = '\u00C9';
        char marker = '\u00CB';

        Subset(Code128.Auto);

        // Layout is marker, characters 0–7, separator, characters 8–10, marker, then the rest.
        // This needs at least 11 characters, and the label slice below needs 24.
        base.SetContent(string.Concat(new string[] {
            marker.ToString(),
            _Data.Substring(0, 8),
            separator.ToString(),
            _Data.Substring(8, 3),
            marker.ToString(),
            _Data.Substring(11) }));

        base.RenderBars();

        if (GetShowGuards())
            SetLabel(ResourceStrings.GetString(-1988563912) + _Data.Substring(8, 16));
    }

    internal static int DecodeToInt(string value)
    {
        string code;

        if (value.Length == 23)
            code = value.Substring(8);
        else if (value.Length == 15)
            code = value;
        else
            throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);

        StringBuilder digits = new StringBuilder();
        for (int i = 0; i < code.Length; i++)
        {
            if (code[i] >= '0' && code[i] <= '9')
                digits.Append(code[i]);
            else if (code[i] >= 'A' && code[i] <= 'E')
                digits.Append(code[i] - 60);
            else if (code[i] >= 'F' && code[i] <= 'O')
                digits.Append(code[i] - 70);
            else if (code[i] >= 'P' && code[i] <= 'Y')
                digits.Append(code[i] - 80);
            else if (code[i] == 'Z')
                digits.Append('0');
            else
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
        }

        return BarcodeBase.CalculateGs1Checksum(digits.ToString());
    }
}
