/*
 * A Code 39 variant with '$' as both the start and stop character that, before the base layout
 * runs, forces inverted mode off, hides the text and enables extended mode.
 */
using System;

internal sealed class StartStopBarcode : Code39Encoder
{
	protected override Char StartCharacter()
	{
		return '$';
	}

	protected override Char StopCharacter()
	{
		return '$';
	}

	internal override void ResetElements()
	{
		//no checksum digits
		this.SetInverted(false);

		this.SetShowText(false);

		this.SetExtendedMode(true);

		base.ResetElements();
	}

}
