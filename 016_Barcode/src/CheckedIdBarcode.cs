/*
 * Checks that the text is present and matches a pattern, then turns it into four-state bars
 * through MaxiCodeEncoder, which also returns the check digit kept in CheckDigit. Validate calls
 * BuildBars last, so the tag and caption are set only by a validation that succeeds.
 */
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class CheckedIdBarcode : BarcodeBase
{
    private string _DisplayText = string.Empty;
    internal string CheckDigit = string.Empty;

    public CheckedIdBarcode()
    {
    }

    static string _PatternData = ResourceStrings.bqj(-1709360406);

    internal override void Validate()
    {


        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(10000);

        if (!BarcodeBase.IsMatchPattern(GetText(), _PatternData))
            throw new BarcodeException(11000);


        base.Validate();
        BuildBars();
    }

    protected void BuildBars()
    {
        string userData = MaxiCodeEncoder.Encode(GetText(), out CheckDigit);

        if (userData != null)
        {
            for (int i = 0; i < userData.Length; i++)
                AddFourStateBar(userData[i]);
        }

        // The caption groups the text with a separator as 2 characters, then 8, then any rest.
        // Substring(2, 8) needs at least 10 characters, so shorter text throws here.
        if (GetText().Length > 10)
            _DisplayText = GetText().Substring(0, 2) + ResourceStrings.bqj(-1709360391) + GetText().Substring(2, 8) + ResourceStrings.bqj(-1709360391) + GetText().Substring(10);
        else
            _DisplayText = GetText().Substring(0, 2) + ResourceStrings.bqj(-1709360391) + GetText().Substring(2, 8);

        SetTag(ResourceStrings.bqj(-1709360391) + CheckDigit);
        SetResult(_DisplayText);
    }
}
