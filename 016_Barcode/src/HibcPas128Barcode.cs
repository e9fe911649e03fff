// HIBC PAS Code 128: part 001's ValidatedCode128Encoder (the class its engine builds for this symbology), ported onto
// this part's Code128Encoder under the name RenderOptions.Build calls it by.
using System;
using System.Text;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Encodes validated text to Code128 pattern with a check character
/// </summary>
internal sealed class HibcPas128Barcode : Code128Encoder
{

    #region Members
    bool _AIM = true;
    string _dataIn = String.Empty;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="HibcPas128Barcode"/> class.
    /// </summary>
    public HibcPas128Barcode()
        : base()
    {

    }

    #endregion

    #region Public Properties


    /// <summary>
    /// Gets whether the markers are stripped from the label
    /// </summary>
    /// <returns><c>true</c> if the markers are stripped; otherwise, <c>false</c>.</returns>
    public bool GetHumanReadable()
    {
        return _AIM;
    }

    /// <summary>
    /// Sets whether the markers are stripped from the label
    /// </summary>
    public void SetHumanReadable(bool value)
    {
        _AIM = value;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Gets the data.
    /// </summary>
    /// <returns>The data.</returns>
    public override string GetText()
    {
        return base.GetText();
    }

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="value">The data.</param>
    public override void SetText(string value)
    {

        // The check character is added when the content is set, before it is checked against the
        // accepted patterns.
        _dataIn = Code39Utility.AppendCheckCharacter(value, ResourceStrings.GetString(-1988569857));

        // Content must match one of four patterns, or it is rejected with the same error as an
        // invalid subset.
        if (BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988569980)) ||
            BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988569988)) ||
            BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988570149)) ||
            BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988570185)))
        {
            base.SetText(_dataIn);
        }
        else
        {
            throw new BarcodeException(11000);
        }
    }

    #endregion
    #region Internal stuff

    /// <summary>
    /// Draws the barcode with its check character.
    /// </summary>
    protected override void RenderBars()
    {
        SetShowText(true);

        // The prefix and a second check character are added at draw time, so the text passed to
        // the base carries both.
        StringBuilder tmpdata = new StringBuilder(ResourceStrings.GetString(-1988569857));
        tmpdata.Append(_dataIn);
        tmpdata.Append(Code39Utility.ComputeCheckCharacter(tmpdata.ToString()));

        base.SetText(tmpdata.ToString());

        base.RenderBars();

        if (GetDisplayCode())
        {
            // The wrapper is added only after drawing, so it shows in the label but never in the
            // bars.
            base.SetText(ResourceStrings.GetString(-1988561258) + base.GetText() + ResourceStrings.GetString(-1988561258));

            // With masking on, the markers are removed so the label shows only the visible data.
            if (_AIM)
            {
                SetResult(Code39Utility.ToHumanReadable(base.GetText()));
            }
            else
            {
                SetResult(base.GetText());
            }
        }
    }
    #endregion
}
