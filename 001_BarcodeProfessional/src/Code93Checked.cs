using System;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Encodes GS1 data in an Aztec Code barcode.
/// </summary>
internal sealed class Code93Checked : AztecCodeGenerator
{
	/// <summary>
	/// When enabled, the AI sequence is validated before rendering and an error is raised for bad
	/// content.
	/// </summary>
	private bool preprocessEnabled;

	public bool IsPreprocessEnabled()
	{
		return preprocessEnabled;
	}

	public void SetPreprocessEnabled(bool value)
	{
		preprocessEnabled = value;
	}

	protected override void RenderModules()
	{
		if (IsPreprocessEnabled())
			Gs1128Barcode.ValidateAiSequence(GetContent());

		// A label set by the caller is kept; only an empty label is replaced by the bracketed AI
		// form.
		if (GetShowGuards() && string.IsNullOrEmpty(GetLabel()))
			SetLabel(Gs1128Barcode.ToParenthesizedAi(GetContent()));

		SetUseEscapes(true);

		// The expanded form marks field separators with È, which the next step replaces with the
		// resource separator; that separator is also put at the front.
		string originalContent = GetContent();
		string wBary = Gs1128Barcode.ExpandAiString(originalContent);

		SetContent(ResourceStrings.GetString(-1988571924) + wBary.Replace('È'.ToString(), ResourceStrings.GetString(-1988571924)));

		// Content is overwritten before rendering and restored afterwards, so rendering twice
		// does not expand already-expanded data.
		try
		{
			base.RenderModules();
		}
		finally
		{
			SetContent(originalContent);
		}
	}
}
