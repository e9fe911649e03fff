/*
 * Turns AI-formatted text into a DataMatrix string. The readable result is taken from the original
 * text; the text is then normalized, each È becomes the ~1 escape, and tilde processing is
 * switched on before the base encoder renders it.
 */
using System;
using Neodynamic.ReportingServices;

internal sealed class TextChecksumBarcode:DataMatrixBarcode
{
	private bool useChecksum;

	public bool GetUseChecksum()
	{
		return useChecksum;
	}
	public void SetUseChecksum(bool value)
	{
		useChecksum = value;
	}
	protected override void RenderModules()
	{
		if (GetUseChecksum())
		{
			Gs1BarcodeEncoder.ParseAiData(GetText());
		}
		if (GetShowCheck())
		{
			// The result is set only if it is empty, and before the text is replaced, so it shows
			// the original AI text.
			if (string.IsNullOrEmpty(GetResult()))
			{
				SetResult(Gs1BarcodeEncoder.FormatAiString(GetText()));
			}
		}
		SetProcessTilde(true);
		string data = Gs1BarcodeEncoder.NormalizeAiData(GetText());
		SetText("~1" + data.Replace("È", "~1"));
		base.RenderModules();
	}
}
