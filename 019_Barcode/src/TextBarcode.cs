/*
 * SetData applies a check digit and accepts the result only if it matches one of four patterns.
 * BuildSymbols then adds a prefix and a mod-43 check character to the stored content, and can wrap
 * it in label text with escapes turned on. After the base build, it wraps the data again and sets
 * the encoded text, replacing special characters when EncodeLabel is on.
 */
using System.Linq;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class TextBarcode : ChecksumBase
{
	private bool showLabel;
	/// <summary>
	/// Defaults to true, so the encoded text has special characters replaced unless the caller
	/// turns this off.
	/// </summary>
	private bool encodeLabel = true;
	/// <summary>
	/// Holds the value SetData accepted, check digit included; it stays empty until SetData
	/// succeeds.
	/// </summary>
	private string content = string.Empty;
	public TextBarcode() : base()
	{
	}
	public bool GetEncodeLabel()
	{
		return encodeLabel;
	}
	public void SetEncodeLabel(bool value)
	{
		encodeLabel = value;
	}
	public bool GetShowLabel()
	{
		return showLabel;
	}
	public void SetShowLabel(bool value)
	{
		showLabel = value;
	}
	public override string GetData()
	{
		return base.GetData();
	}
	/// <summary>
	/// The check digit is applied before validation, so the patterns must accept the content with
	/// the check digit included. If none of the four patterns match, the call throws and the stored
	/// content stays unchanged, here and in the base class.
	/// </summary>
	public override void SetData(string value)
	{
		string checkedValue = Code39Helper.ApplyCheckDigit(value, EmbeddedResourceStrings.GetString(821046971));
		if (BarcodeBase.MatchesPattern(checkedValue, EmbeddedResourceStrings.GetString(821046976)) || (BarcodeBase.MatchesPattern(checkedValue, EmbeddedResourceStrings.GetString(821046840)) || (BarcodeBase.MatchesPattern(checkedValue, EmbeddedResourceStrings.GetString(821045663)) || BarcodeBase.MatchesPattern(checkedValue, EmbeddedResourceStrings.GetString(821045747)))))
		{
			content = checkedValue;
			base.SetData(content);
			return;
		}
		throw new BarcodeException(11000);
	}
	protected override void BuildSymbols()
	{
		StringBuilder text = new StringBuilder(EmbeddedResourceStrings.GetString(821046971));
		text.Append(content);
		// The mod-43 character is computed over the prefix together with the content, not over the
		// content alone.
		text.Append(Code39Helper.Mod43CheckChar(text.ToString()));
		base.SetData(text.ToString());
		if (GetShowLabel())
		{
			string separator = EmbeddedResourceStrings.GetString(821046912);
			string suffix = EmbeddedResourceStrings.GetString(821046936);
			base.SetData(EmbeddedResourceStrings.GetString(821046956) + separator + EmbeddedResourceStrings.GetString(821046962) + EmbeddedResourceStrings.GetString(821046932) + base.GetData() + separator + suffix);
			// Escapes are turned on only on the label path, and nothing here turns them off again.
			SetEnableEscapes(true);
		}
		base.BuildSymbols();
		if (GetIsValidated())
		{
			// This wrapping happens after base.BuildSymbols, so it changes the data and the
			// encoded text but not the symbols already built.
			base.SetData(EmbeddedResourceStrings.GetString(821038290) + base.GetData() + EmbeddedResourceStrings.GetString(821038290));
			if (encodeLabel)
			{
				SetEncodedText(Code39Helper.ReplaceSpecialChars(base.GetData()));
			}
			else {
				SetEncodedText(base.GetData());
			}
		}
	}
}
