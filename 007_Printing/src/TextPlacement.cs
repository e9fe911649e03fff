/*
 * Holds a text string together with the X and Y position where it is placed.
 */
using System;

internal sealed class TextPlacement
{
	internal double X;
	internal double Y;
	internal string Text = System.String.Empty;

	public TextPlacement(string text, double x, double y)
	{
		Text = text;
		X = x;
		Y = y;
	}
}
