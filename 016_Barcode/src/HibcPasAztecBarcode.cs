/*
 * Appends a check character in SetText and accepts the result only if it fits one of four
 * character sets. Validate then rebuilds the encoded text from that stored code, adding a
 * resource-string prefix and a further computed check character. It can also wrap the text and
 * switch on raw mode, and it sets the human-readable text.
 */
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

internal sealed class HibcPasAztecBarcode : AztecCodeBarcode
{
	private bool addChecksum;

	private bool showText = true;

	private string code = string.Empty;

	public override string GetText()
	{
		return base.GetText();
	}

	public override void SetText(string value)
	{
		this.code = Code39Utility.AppendCheckCharacter(value, ResourceStrings.GetString(-1709374914));
		if (BarcodeBase.ContainsOnly(this.code, ResourceStrings.GetString(-1709374937)) || BarcodeBase.ContainsOnly(this.code, ResourceStrings.GetString(-1709374785)) || BarcodeBase.ContainsOnly(this.code, ResourceStrings.GetString(-1709374118)) || BarcodeBase.ContainsOnly(this.code, ResourceStrings.GetString(-1709373962)))
		{
			base.SetText(this.code);
		}
		else
		{
			throw new BarcodeException(11000);
		}
	}

	public bool GetShowText()
	{
		return this.showText;
	}

	public void SetShowText(bool showText)
	{
		this.showText = showText;
	}

	public bool GetAddChecksum()
	{
		return this.addChecksum;
	}

	public void SetAddChecksum(bool addChecksum)
	{
		this.addChecksum = addChecksum;
	}

	/// <summary>
	/// Rebuilds from this.code on each call, so wrapping from an earlier run does not stack when
	/// Validate runs again.
	/// </summary>
	internal override void Validate()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(ResourceStrings.GetString(-1709374914));
		stringBuilder.Append(this.code);
		stringBuilder.Append(Code39Utility.ComputeCheckCharacter(stringBuilder.ToString()));
		base.SetText(stringBuilder.ToString());
		if (this.GetAddChecksum())
		{
			string marker = ResourceStrings.GetString(-1709374873);
			string suffix = ResourceStrings.GetString(-1709374881);
			base.SetText(ResourceStrings.GetString(-1709374901) + marker + ResourceStrings.GetString(-1709374923) + ResourceStrings.GetString(-1709374893) + base.GetText() + marker + suffix);
			this.SetRawMode(true);
		}
		base.Validate();
		if (this.GetDisplayCode())
		{
			// Runs after base.Validate, so this wrapping reaches the stored and displayed text but
			// was not part of what was validated.
			base.SetText(ResourceStrings.GetString(-1709367260) + base.GetText() + ResourceStrings.GetString(-1709367260));
			if (this.showText)
			{
				this.SetHumanReadableText(Code39Utility.ToHumanReadable(base.GetText()));
				return;
			}
			this.SetHumanReadableText(base.GetText());
		}
	}
}
