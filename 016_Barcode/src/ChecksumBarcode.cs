/*
 * Code 39 style barcode whose text gains a check character when it is set, and a prefix plus a
 * second check character when it is validated. SetText keeps the checked value in _CheckedData and
 * accepts it only if it matches one of four patterns. Validate rebuilds the base text from
 * _CheckedData each time, so afterwards base.GetText() returns the full encoded string, not what
 * the caller set.
 */
using System.Text;
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class ChecksumBarcode : LinearBarcodeBase
{
    private bool _UseChecksum = true;
    private string _CheckedData = string.Empty;

    public ChecksumBarcode()
    {
    }

    public bool GetUseChecksum()
    {
        return _UseChecksum;
    }

    public void SetUseChecksum(bool value)
    {
        this._UseChecksum = value;
    }

    public override string GetText()
    {
        return base.GetText();
    }

    public override void SetText(string value)
    {
        _CheckedData = Code39Utility.AppendCheckCharacter(value, ResourceStrings.bqj(-1709374914));

        if (BarcodeBase.IsMatchPattern(_CheckedData, ResourceStrings.bqj(-1709374937)) || BarcodeBase.IsMatchPattern(_CheckedData, ResourceStrings.bqj(-1709374785)) ||
            BarcodeBase.IsMatchPattern(_CheckedData, ResourceStrings.bqj(-1709374118)) || BarcodeBase.IsMatchPattern(_CheckedData, ResourceStrings.bqj(-1709373962)))
        {
            base.SetText(_CheckedData);
        }
        else
            throw new BarcodeException(11000);

    }


    internal override void Validate()
    {
        // Because Validate always starts from the prefix and _CheckedData, repeated validation
        // does not stack prefixes or check characters onto the text.
        System.Text.StringBuilder c9Data = new System.Text.StringBuilder(ResourceStrings.bqj(-1709374914));

        c9Data.Append(_CheckedData);
        c9Data.Append(Code39Utility.ComputeCheckCharacter(c9Data.ToString()));

        base.SetText(c9Data.ToString());

        base.Validate();
        // The caption is set only when GetDisplayCode() is true; with the checksum on, it is the
        // human-readable form of the full data.
        if (GetDisplayCode())
        {
            if (_UseChecksum)
            {
                SetResult(Code39Utility.ToHumanReadable(base.GetText()));
                return;
            }
            SetResult(base.GetText());
        }
    }



}
