/*
 * Checks that the text holds only the digits 0-3 and the letters A, D, F and T in either case,
 * then passes each character, uppercased, to the base encoder as one code character; no check
 * value is added.
 */
using Neodynamic.ReportingServices;

/// <summary>
/// Four-state bar symbol
/// </summary>
internal sealed class FourStateBarcode : BarcodeEncoder
{

    #region Static Fields

    static FourStateBarcode()
    {
        FourStateBarcode.validPattern = "^[0-3ADFTadft]*$"; //accepts 0-3 and the states A, D, F and T (uppercase or lowercase)
    }

    #endregion //Static Fields



    #region Base class overrides

    internal override void Initialize()
    {
        if ((this.GetText() == null) || (this.GetText().Length == 0))
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        if (!BarcodeEncoder.IsMatchPattern(this.GetText(), FourStateBarcode.validPattern))
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // Both validation checks run before base.Initialize, so text that is empty or doesn't
        // match throws before any base setup happens.
        base.Initialize();

        this.EncodeData();
    }
    #endregion //Base class overrides


    protected void EncodeData()
    {

        string data = this.GetText().ToUpperInvariant();

        int i = 0;
        while (i < data.Length)
        {
            this.AddCodeChar(data[i]); //uppercased char

            ++i;
        }

        //Render readable text
        if (this.GetShowCheck())
            this.SetResult(this.GetText());

    }



    private static string validPattern;

}
