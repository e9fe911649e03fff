using System;
using System.Text;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Encodes validated text to Code128 pattern with a check character
/// </summary>
internal sealed class ValidatedCode128Encoder : Code128Encoder
{

    #region Members
    bool _AIM = true;
    string _dataIn = String.Empty;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="ValidatedCode128Encoder"/> class.
    /// </summary>
    public ValidatedCode128Encoder()
        : base()
    {

    }

    #endregion

    #region Public Properties


    /// <summary>
    /// Gets whether the markers are stripped from the label
    /// </summary>
    /// <returns><c>true</c> if the markers are stripped; otherwise, <c>false</c>.</returns>
    public bool MaskOutput()
    {
        return _AIM;
    }

    /// <summary>
    /// Sets whether the markers are stripped from the label
    /// </summary>
    public void MaskOutput(bool value)
    {
        _AIM = value;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Gets the data.
    /// </summary>
    /// <returns>The data.</returns>
    public override string GetContent()
    {
        return base.GetContent();
    }

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="value">The data.</param>
    public override void SetContent(string value)
    {

        // The check character is added when the content is set, before it is checked against the
        // accepted patterns.
        _dataIn = CheckCharCalculator.AppendCheckChar(value, ResourceStrings.GetString(-1988569857));

        // Content must match one of four patterns, or it is rejected with the same error as an
        // invalid subset.
        if (BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988569980)) ||
            BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988569988)) ||
            BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988570149)) ||
            BarcodeBase.IsMatchPattern(_dataIn, ResourceStrings.GetString(-1988570185)))
        {
            base.SetContent(_dataIn);
        }
        else
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
    }

    #endregion
    #region Internal stuff

    /// <summary>
    /// Draws the barcode with its check character.
    /// </summary>
    protected override void RenderBars()
    {
        SetInverted(true);

        // The prefix and a second check character are added at draw time, so the text passed to
        // the base carries both.
        StringBuilder tmpdata = new StringBuilder(ResourceStrings.GetString(-1988569857));
        tmpdata.Append(_dataIn);
        tmpdata.Append(CheckCharCalculator.ComputeCheckChar(tmpdata.ToString()));

        base.SetContent(tmpdata.ToString());

        base.RenderBars();

        if (GetShowGuards())
        {
            // The wrapper is added only after drawing, so it shows in the label but never in the
            // bars.
            base.SetContent(ResourceStrings.GetString(-1988561258) + base.GetContent() + ResourceStrings.GetString(-1988561258));

            // With masking on, the markers are removed so the label shows only the visible data.
            if (_AIM)
            {
                SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
            }
            else
            {
                SetLabel(base.GetContent());
            }
        }
    }
    #endregion
}//EOC
