/*
 * Checks content against ValidPattern and builds the inherited Code128Barcode symbol with a fixed
 * 'Ó' character placed in front of the data.
 */
using Neodynamic.WinRT;
using System;
using System.Text;

internal sealed class ValidatedBarcode : Code128Barcode
{
    private string m_Data = string.Empty;

    public ValidatedBarcode()
    {
    }

    internal static string ValidPattern = ResourceStrings.GetString(1721501048);
    public override string Content()
    {
        return base.Content();
    }

    public override void Content(string value)
    {
        if (!BarcodeBase.IsMatch(value, ValidPattern))
        {
            throw new System.Exception(ResourceStrings.GetString(1721500942));
        }

        this.m_Data = value;
        base.Content(value);
    }

    protected override void BuildSymbol()
    {
        this.Inverted(true);
        // The prefixed value is in place only while base.BuildSymbol runs; content is then set
        // back to the plain data, which is also the text shown.
        base.Content('Ó' + this.m_Data);
        base.BuildSymbol();
        base.Content(this.m_Data);

        if (this.ShowGuard())
        {
            ((BarcodeBase)this).Caption(this.m_Data);
        }
    }

}
