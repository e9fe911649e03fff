using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class HibcPasAztecBarcode : AztecCodeBarcode
{

	#region Private Class Data Members
	private bool _checksumEnabled;
	private bool _startStopEnabled = true;
	private string _content = string.Empty;
	#endregion //Data Members

	public HibcPasAztecBarcode()
	{
	}

	#region Public Memebers

	/// <summary>
	/// Gets whether the encoded text is shown with start and stop characters replaced
	/// </summary>
	public bool IsStartStopEnabled()
	{
		return _startStopEnabled;
	}

	/// <summary>
	/// Sets whether the encoded text is shown with start and stop characters replaced
	/// </summary>
	public void SetStartStopEnabled(bool value)
	{
		_startStopEnabled = value;
	}

	/// <summary>
	/// Gets whether the data is wrapped with checksum characters
	/// </summary>
	public bool IsChecksumEnabled()
	{
		return _checksumEnabled;
	}

	/// <summary>
	/// Sets whether the data is wrapped with checksum characters
	/// </summary>
	public void SetChecksumEnabled(bool value)
	{
		_checksumEnabled = value;
	}

	/// <summary>
	/// Gets the content
	/// </summary>
	public override string GetData()
	{
		return base.GetData();
	}

	/// <summary>
	/// Sets the content
	/// </summary>
	public override void SetData(string value)
	{
		// The check digit is applied before validation, so the patterns below test the data with
		// its check character already added.
		_content = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821046971));
		// The content is accepted if it matches any one of the four patterns. Otherwise it throws
		// and the stored base content stays as it was.
		if (BarcodeBase.MatchesPattern(_content, EmbeddedResourceStrings.GetString(821046976)) ||
			BarcodeBase.MatchesPattern(_content, EmbeddedResourceStrings.GetString(821046840)) ||
			BarcodeBase.MatchesPattern(_content, EmbeddedResourceStrings.GetString(821045663)) ||
			BarcodeBase.MatchesPattern(_content, EmbeddedResourceStrings.GetString(821045747)))
		{
			base.SetData(_content);
			return;
		}
		throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
	}

	#endregion //Public Members

	#region Private Methods
	/// <summary>
	/// The order matters. The prefix goes in first, then the mod-43 character is computed over
	/// prefix plus content, then the optional wrapping is added. Computing the check after the
	/// wrapping would include the wrapper characters in it.
	/// </summary>
	protected override void Encode()
	{
		StringBuilder fullText = new StringBuilder(EmbeddedResourceStrings.GetString(821046971));
		fullText.Append(_content);
		fullText.Append(Code39Helper.Mod43CheckChar(fullText.ToString()));
		base.SetData(fullText.ToString());

		if (IsChecksumEnabled())
		{
			string separator = EmbeddedResourceStrings.GetString(821046912);
			string suffix = EmbeddedResourceStrings.GetString(821046936);
			base.SetData(EmbeddedResourceStrings.GetString(821046956) + separator +
				EmbeddedResourceStrings.GetString(821046962) + EmbeddedResourceStrings.GetString(821046932) +
				base.GetData() + separator + suffix);
			// The wrapped text is marked as preformatted so the base encoder takes it as given.
			SetEnableEscapes(true);
		}

		base.Encode();

		if (GetIsValidated())
		{
			// After base encoding, the content is framed on both sides by the same resource string
			// before it becomes the display text.
			base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
			// With start/stop enabled, special characters in the framed text are replaced before
			// display. Otherwise the framed text is shown unchanged.
			if (_startStopEnabled)
			{
				SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
				return;
			}
			SetEncodedText(base.GetData());
		}
	}
	#endregion //Private Methods
}
