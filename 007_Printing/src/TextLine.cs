/*
 * Holds one run of text with its style (bold, italic, underline, centring, font name, size, colour
 * and optional spacing), or a line-break marker with empty text. SplitLines breaks a multi-line
 * run into text runs that copy this style, with a break marker for each newline. No constructor
 * sets isVisible, so it stays false until SetIsVisible is called.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class TextLine
{
	private bool isBold;

	private bool isItalic;

	private bool isUnderlined;

	private bool isCentered;

	private bool isLineBreak;

	private string text;

	private bool isVisible;

	private float? spacing;

	private string fontName = string.Empty;

	private string fontSize = string.Empty;

	private string color = string.Empty;

	public TextLine(string text, bool bold, bool italic, bool underlined, bool centered, string fontName = "", string fontSize = "", string color = "", float? spacing = null)
	{
		SetText(text);
		SetIsBold(bold);
		SetIsItalic(italic);
		SetIsCentered(centered);
		SetIsUnderlined(underlined);
		SetFontName(fontName);
		SetFontSize(fontSize);
		SetColor(color);
		SetSpacing(spacing);
	}

	public TextLine() : this(string.Empty) { }

	/// <summary>A plain run: no styles, default font, size and colour.</summary>
	public TextLine(string text) : this(text, false, false, false, false) { }

	/// <summary>
	/// Only the flag and empty text are set; style fields keep their defaults of false, empty
	/// strings and null spacing.
	/// </summary>
	public TextLine(bool isLineBreak)
	{
		SetIsLineBreak(isLineBreak);
		SetText(string.Empty);
	}

	public bool GetIsBold()
	{
		return isBold;
	}

	public void SetIsBold(bool value)
	{
		isBold = value;
	}

	public bool GetIsItalic()
	{
		return isItalic;
	}

	public void SetIsItalic(bool value)
	{
		isItalic = value;
	}

	public bool GetIsUnderlined()
	{
		return isUnderlined;
	}

	public void SetIsUnderlined(bool value)
	{
		isUnderlined = value;
	}

	public bool GetIsCentered()
	{
		return isCentered;
	}

	public void SetIsCentered(bool value)
	{
		isCentered = value;
	}

	public bool GetIsLineBreak()
	{
		return isLineBreak;
	}

	public void SetIsLineBreak(bool value)
	{
		isLineBreak = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	public bool HasDelimiters()
	{
		// True only when the text starts with one string and ends with another; the text must not
		// be null.
		if (GetText().StartsWith(ResourceStrings2.GetString(1461139605)))
		{
			return GetText().EndsWith(ResourceStrings2.GetString(1461139609));
		}
		return false;
	}

	public string GetFontName()
	{
		return fontName;
	}

	public void SetFontName(string value)
	{
		fontName = value;
	}

	public string GetFontSize()
	{
		return fontSize;
	}

	public void SetFontSize(string value)
	{
		fontSize = value;
	}

	public string GetColor()
	{
		return color;
	}

	public void SetColor(string value)
	{
		color = value;
	}

	public float? GetSpacing()
	{
		return spacing;
	}

	public void SetSpacing(float? value)
	{
		spacing = value;
	}

	public TextLine[] SplitLines()
	{
		// A break marker is returned unchanged as a one-element array.
		if (GetIsLineBreak())
		{
			return new TextLine[1] { this };
		}
		List<TextLine> lines = new List<TextLine>();
		StringBuilder buffer = new StringBuilder();
		// Null text counts as empty and yields an empty array; two sequences are each replaced by
		// a third before the scan, which then splits only on '\n'.
		string normalized = (GetText() ?? string.Empty).Replace(ResourceStrings2.GetString(1460783617), ResourceStrings2.GetString(1460779081)).Replace(ResourceStrings2.GetString(1461133980), ResourceStrings2.GetString(1460779081));
		for (int i = 0; i < normalized.Length; i++)
		{
			if (normalized[i] != '\n')
			{
				buffer.Append(normalized[i]);
				continue;
			}
			// Each '\n' closes the pending run, if any, and adds a break marker, so consecutive
			// newlines give consecutive markers and no empty runs; e.g. "a\n\nb" gives a, break,
			// break, b.
			if (buffer.Length > 0)
			{
				lines.Add(new TextLine(buffer.ToString(), GetIsBold(), GetIsItalic(), GetIsUnderlined(), GetIsCentered(), GetFontName(), GetFontSize(), GetColor(), GetSpacing()));
				buffer.Clear();
			}
			lines.Add(new TextLine(isLineBreak: true));
		}
		// Text after the last newline, or text with no newline, becomes the final run.
		if (buffer.Length > 0)
		{
			lines.Add(new TextLine(buffer.ToString(), GetIsBold(), GetIsItalic(), GetIsUnderlined(), GetIsCentered(), GetFontName(), GetFontSize(), GetColor(), GetSpacing()));
		}
		return lines.ToArray();
	}
}
