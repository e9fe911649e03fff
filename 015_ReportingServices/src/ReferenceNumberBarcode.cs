/*
 * Validates a reference number, encodes it through MaxiCodeEncoder.Encode, and sets a spaced
 * display text plus a tag holding the returned check digit. Initialize checks the text before the
 * base setup and EncodeData.
 */
#region Imports

using Neodynamic.ReportingServices;

#endregion //Imports

internal sealed class ReferenceNumberBarcode : BarcodeEncoder
{

    #region Fields

    /// <summary>
    /// The text needs one of seven two-digit prefixes and eight digits. Anything after that must be
    /// letters, digits, whitespace or '#', so every valid text has at least 10 characters.
    /// </summary>
    private static string _validPattern = @"^(11|87|45|92|59|62|44)\d{8}[0-9A-Za-z\s#]*$";
    private string _displayText = string.Empty;
    internal string checkDigit = string.Empty;
    #endregion //Fields

    #region Constructors
    public ReferenceNumberBarcode()
    {
    }
    #endregion //Constructors

    #region Methods

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!IsMatchPattern(GetText(), _validPattern))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.Initialize();

        EncodeData();
    }

    protected void EncodeData()
    {
        string encoded = MaxiCodeEncoder.Encode(GetText(), out checkDigit);
        if (encoded != null)
        {
            for (int i = 0; i < encoded.Length; i++)
            {
                AddCodeChar(encoded[i]);
            }
        }

        if (GetText().Length > 10)
        {
            // Example: 1112345678AB displays as "11 12345678 AB". A 10-character text gets no
            // third group.
            _displayText = GetText().Substring(0, 2) + " " + GetText().Substring(2, 8) + " " + GetText().Substring(10);
        }
        else
        {
            _displayText = GetText().Substring(0, 2) + " " + GetText().Substring(2, 8);
        }

        SetTag(" " + checkDigit);
        SetResult(_displayText);
    }

    #endregion //Methods
}
